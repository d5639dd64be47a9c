/*
 * Checks an Entry's text for a length of exactly 44 characters on every change, colours invalid
 * text red and rejects input that grows past 44. OnAttachedTo and OnDetachingFrom add and remove
 * HandleTextChanged, which sets IsValid. Each write to IsValid also sets ShowNotification to the
 * opposite value, so a bound view can show a warning.
 */
using Xamarin.Forms;
using System.Linq;

namespace Symelix.NFP.App.Behaviors
{
   public class ChaveAcessoValidatorBehavior : Behavior<Entry>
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
            ShowNotification = !value;
         }
      }

      public static readonly BindableProperty ShowNotificationProperty =
          BindableProperty.Create("ShowNotification", typeof(bool),
          typeof(ChaveAcessoValidatorBehavior), false, BindingMode.OneWay);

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
         // Null text gives null == 44, which is false, so only a length of exactly 44 is valid.
         IsValid = (e.NewTextValue?.Length == 44);

         try
         {
            var resource = Application.Current.Resources.First(k => k.Key == "DefaultTextColor");

            var color = (Color)resource.Value;

            ((Entry)sender).TextColor = IsValid ? color : Color.Red;
         }
         catch
         {
            ((Entry)sender).TextColor = IsValid ? Color.Default : Color.Red;
         }

         // Restores the previous text, so typing a 45th character puts back the 44-character value
         // and raises this handler again.
         if (e.NewTextValue?.Length > 44)
            (sender as Entry).Text = e.OldTextValue;
      }

      protected override void OnDetachingFrom(Entry bindable)
      {
         bindable.TextChanged -= HandleTextChanged;
         base.OnDetachingFrom(bindable);
      }
   }
}
