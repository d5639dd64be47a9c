/*
 * Keeps IsValid in line with the Entry's text on every change, sets ShowNotification to its
 * opposite, and colours the text with the app's DefaultTextColor when it is valid or red when it
 * is not.
 */
using System.Linq;
using Xamarin.Forms;

namespace Symelix.NFP.App.Behaviors
{
	/// <summary>
	/// Marks an Entry valid only when it holds some text.
	/// </summary>
	public class RequiredFieldBehavior : Behavior<Entry>
	{
		/// <summary>
		/// Read-only from outside: only the behavior's own setter can change IsValid, through this
		/// key.
		/// </summary>
		private static readonly BindablePropertyKey IsValidPropertyKey = BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(RequiredFieldBehavior), false);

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
			typeof(RequiredFieldBehavior), false, BindingMode.OneWay);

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
			// Text made only of whitespace counts as empty.
			IsValid = !string.IsNullOrWhiteSpace(e.NewTextValue);

			try
			{
				// First throws when there is no DefaultTextColor resource, and the cast throws
				// when it is not a Color; either case falls to the catch, which uses Color.Default
				// for valid text.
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
