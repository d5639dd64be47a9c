/*
 * Shared base for the app's view models. It provides property-change plumbing, busy and paging
 * state, icon glyph strings, service lookup and permission checks. It also wraps the message and
 * navigation services, which it resolves through DependencyService. Subclasses store each bindable
 * value through SetProperty, which raises PropertyChanged only on a real change and then runs an
 * optional callback. Services from ServiceFactory are fetched with GetService, which throws when
 * one is missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Factories;
using Symelix.NFP.Entity.Portable;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public abstract class BaseViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T backing_store, T value, [CallerMemberName] string property_name = null, Action onChanged = null)
        {
            // Equal values return early, so neither PropertyChanged nor the callback fires; for
            // strings, two instances with the same text count as equal.
            if (EqualityComparer<T>.Default.Equals(backing_store, value))
                return;

            // The order is store, notify, then callback, so the callback sees the new value and
            // can raise notifications for dependent properties after this one.
            backing_store = value;
            OnPropertyChanged(property_name);
            onChanged?.Invoke();
        }

        /// <summary>
        /// Puts the callback before the caller name, so callers can pass it by name and still get
        /// the CallerMemberName property name.
        /// </summary>
        protected void SetProperty<T>(ref T backing_store, T value, Action OnChanged, [CallerMemberName] string property_name = null)
            => SetProperty(ref backing_store, value, property_name, OnChanged);

        protected virtual void OnPropertyChanged([CallerMemberName] string property_name = null)
        {
            // Copies the handler to a local so that a subscriber removed between the null check
            // and the call cannot leave a null invocation.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(property_name));
        }
        #endregion

        #region Propriedades

        private bool _is_busy;
        private int _current_page;
        private int _total_records;
        private int _total_pages;

        /// <summary>
        /// Single-character glyph strings for icon fonts; ActivityViewModel pairs PaperOutline and
        /// HeartOutline with its ionicons font.
        /// </summary>
        public string PaperOutline => '\uF471'.ToString();
        public string HeartOutline => '\uF442'.ToString();
        public string Alert => '\uF101'.ToString();
        public string androidDelete => '\uF37F'.ToString();

        public string Share
        {
            get
            {
                // Platforms other than iOS and Android get the same glyph as iOS.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        return '\uF4CA'.ToString();
                    case Device.Android:
                        return '\uF3AC'.ToString();
                    default:
                        return '\uF4CA'.ToString();
                }
            }
        }

        public bool IsBusy
        {
            get => _is_busy;
            set => SetProperty(ref _is_busy, value);
        }

        public int CurrentPage
        {
            get => _current_page;
            set => SetProperty(ref _current_page, value);
        }

        public int TotalPages
        {
            get => _total_pages;
            set => SetProperty(ref _total_pages, value);
        }

        public int TotalRecords
        {
            get => _total_records;
            set
            {
                // SetProperty already notifies on a change. This extra call raises TotalRecords
                // again, even when the value is unchanged, so bindings read it again on every set.
                SetProperty(ref _total_records, value);
                OnPropertyChanged(nameof(TotalRecords));
            }
        }
        #endregion

        #region Métodos
        public virtual void Dispose() { }

        protected T GetService<T>() where T : IServiceContract
        {
            // A missing registration throws with the service name instead of returning null, so
            // callers need no null check.
            var service = ServiceFactory.GetService<T>();

            if (service == null)
                throw new NullReferenceException($"Service {typeof(T).Name} is not registered.");

            return service;
        }

        public async Task<bool> HasPermission(AutorizacaoEnum permission)
        {
            var service = GetService<IUserService>();
            // With no user, or no permissions loaded, access is granted without asking the
            // service.
            if (service?.CurrentUser?.Permissoes?.Count > 0)
            {
                // Looks in the user's cached permissions first and asks the service only when the
                // code is not there.
                var authorization = service.CurrentUser.Permissoes.FirstOrDefault(a => a.Codigo == permission);
                if (authorization == null)
                    authorization = await service.GetPermission(permission);

                // Access is denied when the service also returns nothing or PermiteAcesso is
                // false. Any messages from the authorization are joined with CRLF; otherwise a
                // generic blocked message is shown.
                if (authorization == null || !authorization.PermiteAcesso)
                {
                    if (authorization != null && authorization.Mensagens?.Count > 0)
                    {
                        await ShowMessage(string.Join("\r\n", authorization.Mensagens));
                    }
                    else
                    {
                        await ShowMessage("Função temporariamente bloqueada para o seu usuário.");
                    }
                    return false;
                }
                return true;
            }

            return true;
        }

        protected async Task ShowMessage(string message, string title = "Mensagem", string cancel = "OK")
        {
            // The dialog and navigation helpers each look up their service through
            // DependencyService on every call.
            var message_service = DependencyService.Get<IMessageService>();
            await message_service?.ShowMessage(message, title, cancel);
        }

        protected async Task<bool> ShowConfirmation(string message, string title = "Mensagem", string accept = "Sim", string cancel = "Não")
        {
            var message_service = DependencyService.Get<IMessageService>();
            return await message_service?.ShowConfirmation(message, title, accept, cancel);
        }

        public void SetMainPage(string page, object param = null)
        {
            var navigation_service = DependencyService.Get<INavigationService>();
            // The null-conditional call makes SetMainPage do nothing when no navigation service is
            // registered.
            navigation_service?.SetMainPage(page, param);
        }

        public async Task PushPageAsync(string page, object param = null)
        {
            var navigation_service = DependencyService.Get<INavigationService>();
            await navigation_service?.Navigate(page, param);
        }

        public async Task PopToRoot()
        {
            var navigation_service = DependencyService.Get<INavigationService>();
            await navigation_service?.PopToRoot();
        }

        public async Task PushModalAsync(string page, object param = null)
        {
            var navigation_service = DependencyService.Get<INavigationService>();
            await navigation_service?.PushModal(page, param);
        }

        public async Task PopModal()
        {
            var navigation_service = DependencyService.Get<INavigationService>();
            await navigation_service?.PopModal();
        }

        public async Task PopPage()
        {
            var navigation_service = DependencyService.Get<INavigationService>();
            await navigation_service?.PopPage();
        }
        #endregion
    }
}
