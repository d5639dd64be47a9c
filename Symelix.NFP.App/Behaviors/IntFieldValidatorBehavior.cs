/*
 * Marks an Entry valid only when its text parses as a strictly positive int, and turns the text
 * red otherwise on every change. The handler is subscribed from OnAttachedTo until
 * OnDetachingFrom. Each write to IsValid sets ShowNotification to its opposite.
 */
using System.Linq;
using Xamarin.Forms;

namespace Symelix.NFP.App.Behaviors
{
	public class IntFieldValidatorBehavior : Behavior<Entry>
	{
		private static readonly BindablePropertyKey IsValidPropertyKey = BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(IntFieldValidatorBehavior), false);

		public static readonly BindableProperty IsValidProperty = IsValidPropertyKey.BindableProperty;

		public bool IsValid
		{
			get { return (bool)GetValue(IsValidProperty); }
			private set
			{
				SetValue(IsValidPropertyKey, value);
				ShowNotification = !value;
			}
		}

		public static readonly BindableProperty ShowNotificationProperty =
			BindableProperty.Create("ShowNotification", typeof(bool),
			typeof(IntFieldValidatorBehavior), false, BindingMode.OneWay);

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

		protected override void OnDetachingFrom(Entry bindable)
		{
			bindable.TextChanged -= HandleTextChanged;
			base.OnDetachingFrom(bindable);
		}

		void HandleTextChanged(object sender, TextChangedEventArgs e)
		{
			var res = int.TryParse(e.NewTextValue, out var value);

			IsValid = res;
			// Zero and negatives fail, such as "0" or "-3". Text such as "1.5" or "2147483648"
			// fails TryParse and stays false.
			IsValid = IsValid ? value > 0 : IsValid;

			try
			{
				// A missing or non-Color DefaultTextColor resource throws here, so valid text gets
				// Color.Default.
				var resource = Application.Current.Resources.First(k => k.Key == "DefaultTextColor");

				var color = (Color)resource.Value;

				((Entry)sender).TextColor = IsValid ? color : Color.Red;
			}
			catch
			{
				((Entry)sender).TextColor = IsValid ? Color.Default : Color.Red;
			}
		}
	}
}
