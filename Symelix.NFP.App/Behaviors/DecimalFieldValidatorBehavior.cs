/*
 * Marks an Entry valid only when its text parses as a decimal at least MinValue, and colours
 * invalid text red on each change. Bindings can read IsValid but can't write it, because it is set
 * through its private property key. Each write to IsValid also sets ShowNotification to the
 * opposite value.
 */
using System.Linq;
using Xamarin.Forms;

namespace Symelix.NFP.App.Behaviors
{
	class DecimalFieldValidatorBehavior : Behavior<Entry>
	{
		private static readonly BindablePropertyKey IsValidPropertyKey = BindableProperty.CreateReadOnly("IsValid", typeof(bool), typeof(DecimalFieldValidatorBehavior), false);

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
			typeof(DecimalFieldValidatorBehavior), false, BindingMode.OneWay);

		public bool ShowNotification
		{
			get { return (bool)GetValue(ShowNotificationProperty); }
			set { SetValue(ShowNotificationProperty, value); }
		}

		public static readonly BindableProperty MinValueProperty =
			BindableProperty.CreateAttached("MinValue", typeof(float),
			typeof(DecimalFieldValidatorBehavior), default(float), BindingMode.TwoWay);

		public float MinValue
		{
			get { return (float)GetValue(MinValueProperty); }
			set { SetValue(MinValueProperty, value); }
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
			var res = decimal.TryParse(e.NewTextValue, out var value);

			IsValid = res;
			// MinValue is a float and goes through its string form to become a decimal. For
			// example, MinValue 0.5 becomes 0.5m, so "0.4" turns invalid. A failed parse keeps
			// false without comparing.
			IsValid = IsValid ? value >= decimal.Parse(MinValue.ToString()) : IsValid;

			try
			{
				// If DefaultTextColor is missing or isn't a Color, First or the cast throws, and
				// the catch gives valid text Color.Default.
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
