/*
 * Validates a CNPJ typed into an Entry on each text change, recolouring the text and exposing the
 * result through the bindable IsValid and its inverse ShowNotification. OnAttachedTo subscribes
 * the handler to TextChanged and OnDetachingFrom removes it. Empty, whitespace and formatted
 * all-zero input are invalid; other text goes to UtilValidation.ValidateCNPJ.
 */
using Symelix.NFP.App.Base;
using System.Linq;
using Xamarin.Forms;

namespace Symelix.NFP.App.Behaviors
{
	public class CNPJValidatorBehavior : Behavior<Entry>
	{
		public static readonly BindableProperty IsValidProperty =
			 BindableProperty.Create("IsValid", typeof(bool),
			 typeof(CNPJValidatorBehavior), false, BindingMode.TwoWay);

		public bool IsValid
		{
			get { return (bool)GetValue(IsValidProperty); }
			private set
			{
				SetValue(IsValidProperty, value);
				// Writing IsValid through this setter always sets ShowNotification to its
				// opposite, so a bound warning appears exactly when the value is invalid.
				ShowNotification = !value;
			}
		}

		public static readonly BindableProperty ShowNotificationProperty =
			BindableProperty.Create("ShowNotification", typeof(bool),
			typeof(CNPJValidatorBehavior), false, BindingMode.OneWay);

		public bool ShowNotification
		{
			get { return (bool)GetValue(ShowNotificationProperty); }
			set { SetValue(ShowNotificationProperty, value); }
		}

		protected override void OnAttachedTo(Entry bindable)
		{
			base.OnAttachedTo(bindable);

			bindable.TextChanged += HandleTextChanged;
		}

		void HandleTextChanged(object sender, TextChangedEventArgs e)
		{
			// A formatted all-zero value is rejected before the check digit validation.
			if (e.NewTextValue == "00.000.000/0000-00")
				IsValid = false;
			else
				IsValid = (string.IsNullOrWhiteSpace(e.NewTextValue)
											 ? false
											 : UtilValidation.ValidateCNPJ(e.NewTextValue));

			try
			{
				// Invalid text is red; valid text uses DefaultTextColor, or Color.Default when
				// that resource cannot be read.
				var resource = Application.Current.Resources.First(k => k.Key == "DefaultTextColor");

				// A resource value that is not a Color throws here and takes the catch path.
				var color = (Color)resource.Value;

				((Entry)sender).TextColor = IsValid ? color : Color.Red;
			}
			catch
			{
				((Entry)sender).TextColor = IsValid ? Color.Default : Color.Red;
			}
		}

		protected override void OnDetachingFrom(Entry bindable)
		{
			// Unsubscribing keeps a detached Entry from still updating this behavior.
			bindable.TextChanged -= HandleTextChanged;
			base.OnDetachingFrom(bindable);
		}
	}
}
