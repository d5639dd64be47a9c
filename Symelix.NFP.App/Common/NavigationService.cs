/*
 * Maps page type names to factories and pushes or pops pages inside the Detail of the current
 * MasterDetailPage. A type must go through RegisterPage before its name can be used. GetPage then
 * builds a new instance on every call and passes the optional parameter to the constructor. The
 * registry is static and shared by all instances. Each navigation call does nothing when the name
 * isn't registered, the main page isn't a MasterDetailPage or it has no Detail.
 */
using Symelix.NFP.App.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.Common
{
   public class NavigationService : INavigationService
   {
      private static Dictionary<string, Func<object, Page>> _pages;

      static NavigationService()
      {
         _pages = new Dictionary<string, Func<object, Page>>();
      }

      public void RegisterPage<T>()
      { 
         var pageName = typeof(T).Name;

         // A second registration of the same type keeps the first factory. A null parameter picks
         // the parameterless constructor; otherwise Activator looks for a constructor that accepts
         // the argument.
         if (!_pages.ContainsKey(pageName))
            _pages.Add(pageName, (obj) => obj == null ? Activator.CreateInstance(typeof(T)) as Page : Activator.CreateInstance(typeof(T), obj) as Page);
      }
      
      public async Task Navigate(string page, object param = null)
      {
         var np = GetPage(page, param);

         if (np == null)
            return;

         var rp = Application.Current.MainPage as MasterDetailPage;

         if (rp == null || rp.Detail == null)
            return;

         try
         {
            await rp.Detail.Navigation.PushAsync(np);
         }
         catch (Exception ex)
         {
            Logger.WriteException(ex, "Navigate");
         }

      }

      public void SetMainPage(string page, object param = null)
      {
         // Runs on the UI thread. The caller returns before the page is built or set.
         Device.BeginInvokeOnMainThread(() => 
         {
            var p = GetPage(page, param);

            if (p != null)
               Application.Current.MainPage = p;
         });
      }

      private Page GetPage(string page, object param = null)
      {
         // An unknown name gives a default KeyValuePair whose Value is null, so the method returns
         // null.
         var func = _pages.Where(i => i.Key == page).FirstOrDefault();
    
         return func.Value?.Invoke(param);
         
      }

      public async Task PopToRoot()
      {
         var rp = Application.Current.MainPage as MasterDetailPage;

         if (rp == null || rp.Detail == null)
            return;

         await rp.Detail.Navigation.PopToRootAsync();
      }

      public async Task PopPage()
      {
         var rp = Application.Current.MainPage as MasterDetailPage;

         if (rp == null || rp.Detail == null)
            return;

         await rp.Detail.Navigation.PopAsync();
      }

      public async Task PushModal(string page, object param = null)
      {

         var np = GetPage(page, param);

         if (np == null)
            return;

         var rp = Application.Current.MainPage as MasterDetailPage;

         if (rp == null || rp.Detail == null)
            return;

         await rp.Detail.Navigation.PushModalAsync(np);
      }

      public async Task PopModal()
      {
         var rp = Application.Current.MainPage as MasterDetailPage;

         if (rp == null || rp.Detail == null)
            return;

         await rp.Detail.Navigation.PopModalAsync();
      }
   }
}
