/*
 * Searches cities by the name typed into CityName. Each change of CityName starts SearchCity,
 * which cancels the previous search through the shared _token, waits 400 ms, and only then queries
 * IDomainService. As a result, only the last of several quick edits reaches the service. Results
 * replace List, and IsListEmpty plus EmptyListString drive the empty-state text. Choosing
 * SelectedCity closes the modal and writes the city back to the parent view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class ListCityViewModel : BaseViewModel
    {
        private IDomainService _service;
        /// <summary>
        /// Belongs to the most recent search. Each new search cancels it and replaces it, and a
        /// running lookup checks it to learn that it has been superseded.
        /// </summary>
        private CancellationTokenSource _token;
        private string _city_name;
        private ObservableCollection<CityViewModel> _list;
        private CityViewModel _selected_city;
        private bool _is_list_empty;
        private string _empty_list_string = "Digite o município que deseja pesquisar.";

        public ListCityViewModel() : base()
        {
            _service = GetService<IDomainService>();

            // The view starts in the empty state with the prompt from _empty_list_string.
            IsListEmpty = true;
        }

        public ListCityViewModel(SearchPhilanthropicOrganizationViewModel parent) : this()
        {
            ParentViewModel = parent;

            // Assigning CityName runs its setter, which starts SearchCity, so a parent that
            // already has a name gets an immediate search.
            if (parent != null)
                CityName = parent.CityName;
        }

        public SearchPhilanthropicOrganizationViewModel ParentViewModel
        {
            get;
            private set;
        }

        public string CityName
        {
            get { return _city_name; }
            set
            {
                // SearchCity is started from the setter's callback and not awaited, so the setter
                // returns before the search finishes.
                SetProperty(ref _city_name, value, async () => await SearchCity());
            }
        }

        public ObservableCollection<CityViewModel> List
        {
            get { return _list; }
            set { SetProperty(ref _list, value); }
        }

        public CityViewModel SelectedCity
        {
            get { return _selected_city; }
            set
            {
                SetProperty(ref _selected_city, value, () =>
                {
                    // Ao abrir esta página no contexto da OSFMenuPage, havia um problema
                    // com layout da tela - para resolver, o PopModal teve que ser
                    // executado na thread principal.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The modal is closed before the parent is updated. When a parent is set,
                        // value must be non-null because value.Name is read.
                        await PopModal();

                        if (ParentViewModel != null)
                        {
                            ParentViewModel.CityName = value.Name;
                            ParentViewModel.SelectedCity = value;
                        }
                    });
                });
            }
        }

        public string EmptyListString
        {
            get { return _empty_list_string; }
            set { SetProperty(ref _empty_list_string, value); }
        }

        public bool IsListEmpty
        {
            get { return _is_list_empty; }
            set { SetProperty(ref _is_list_empty, value); }
        }

        public async Task SearchCity()
        {
            // IsBusy is set before any early exit; the blank-name branch below clears it itself.
            IsBusy = true;
            IsListEmpty = false;

            try
            {
                // Cancelling the old source stops its pending delay, or marks its running lookup
                // as superseded.
                _token?.Cancel();
                _token = new CancellationTokenSource();

                if (_token.IsCancellationRequested)
                    return;

                // Clears the current collection in place, so old results disappear at once even
                // though a later result assigns a new collection.
                List?.Clear();

                if (string.IsNullOrWhiteSpace(CityName))
                {
                    IsBusy = false;
                    EmptyListString = "Digite o município que deseja pesquisar.";
                    IsListEmpty = true;
                    return;
                }

                // ContinueWith gets the same token, so a cancelled delay skips the lookup, and a
                // lookup that a newer one has cancelled meanwhile leaves the list and IsBusy to it.
                // It runs on the caller's (main) thread, which the bound list needs. The inner
                // async lambda is not awaited, so its exceptions stay inside its own try block and
                // do not reach the catches below.
                var token = _token.Token;
                // Example: typing "San" and then "Sant" within 400 ms cancels the first delay,
                // that await throws OperationCanceledException, which is caught below, and only
                // the lookup for "Sant" runs.
                await Task.Delay(millisecondsDelay: 400, cancellationToken: _token.Token)
                          .ContinueWith(async t =>
                          {
                              try
                              {
                                  // CityName is read when the lookup starts, trimmed, and stripped
                                  // of accents before the query.
                                  var result = await _service.GetCitiesByNameAsync(UtilValidation.RemoveAccents(CityName.Trim()));
                                  // A result that arrives after a newer search has begun is
                                  // discarded, so it cannot overwrite the newer list.
                                  if (token.IsCancellationRequested)
                                      return;

                                  if (result?.Count > 0)
                                  {
                                      List = new ObservableCollection<CityViewModel>(
                                          result.Select(r => CityViewModel.FromModel(r))
                                      );

                                      IsListEmpty = false;
                                      EmptyListString = string.Empty;
                                  }
                                  else
                                  {
                                      IsListEmpty = true;
                                      EmptyListString = "Cidade não encontrada.";
                                  }
                              }
                              catch (Exception ex)
                              {
                                  Logger.WriteException(ex, "SearchCity");
                              }
                              finally
                              {
                                  // Only the newest search clears IsBusy, so the busy state holds
                                  // until the last lookup ends.
                                  if (!token.IsCancellationRequested)
                                      IsBusy = false;
                              }
                          }, _token.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (OperationCanceledException)
            {
                // OK
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex, "SearchCity");
            }
        }

        public override void Dispose()
        {
            // The service reference is dropped before the base disposal runs.
            _service = null;

            base.Dispose();
        }
    }
}
