/*
 * Searches philanthropic organizations through IPhilanthropicOrganizationService, by name, city
 * and area filters or by CNPJ, and forwards the user's pick to a parent RegisterDonationViewModel.
 * Each filter change resets CurrentPage to 1 and starts a search that waits 400 ms and is
 * cancelled by the next change, so a burst of typing sends one request. A search replaces List and
 * records TotalPages; LoadMore then appends later pages, repeating whichever search SearchType
 * names. IsBusy, shared by searches and LoadMore, stops paging while a search runs.
 */
using Symelix.NFP.App.Base;
using Symelix.NFP.App.Contracts;
using Symelix.NFP.App.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Symelix.NFP.App.ViewModels
{
    public class SearchPhilanthropicOrganizationViewModel : BaseViewModel
    {
        IPhilanthropicOrganizationService _service;

        string _name,
            _city_name,
            _selected_area,
            _cnpj;

        ObservableCollection<PhilanthropicOrganizationViewModel> _list;
        ObservableCollection<GenericItemViewModel> _areas;
        List<string> _areas_string;
        /// <summary>
        /// Each search cancels the previous source and creates a new one. The name source serves
        /// filter searches and the CNPJ source serves CNPJ searches, including the pages LoadMore
        /// fetches.
        /// </summary>
        CancellationTokenSource _name_token,
            _cnpj_token,
            _loading_more_token;

        CityViewModel _selected_city;
        PhilanthropicOrganizationViewModel _selected_organization;

        bool _refreshing_items,
             _is_loading_more;

        public SearchPhilanthropicOrganizationViewModel() : base()
        {
            _service = GetService<IPhilanthropicOrganizationService>();
        }

        /// <summary>
        /// With this constructor, selections are forwarded to the parent. The parameterless one
        /// leaves ParentViewModel null, and selections then stay local.
        /// </summary>
        public SearchPhilanthropicOrganizationViewModel(RegisterDonationViewModel parent) : this()
        {
            ParentViewModel = parent;
        }

        public RegisterDonationViewModel ParentViewModel { get; set; }

        /// <summary>
        /// Chooses which search LoadMore repeats; it is set from outside, never by the search
        /// methods here.
        /// </summary>
        public SearchTypeEnum SearchType { get; set; }

        #region Propriedades da tela (Binding)

        public bool RefreshingItems { get { return _refreshing_items; } set { SetProperty(ref _refreshing_items, value); } }

        public Command RefreshCommand
        {
            get
            {
                // Only clears the refresh flag; no search is started.
                return new Command(() =>
                {
                    RefreshingItems = false;
                });
            }
        }

        public string Name
        {
            get { return _name; }
            // Any change restarts paging and runs the filter search. Clearing the name when no
            // city or area is set empties the list without sending a request.
            set { SetProperty(ref _name, value, onChanged: async () => {
                CurrentPage = 1;
                await SearchByFilter();
            }); }
        }

        public string CityName { get { return _city_name; } set { SetProperty(ref _city_name, value); } }

        public string CNPJ
        {
            get { return _cnpj; }
            // A change runs the CNPJ search; a blank CNPJ keeps the current list and sends
            // nothing.
            set { SetProperty(ref _cnpj, value, onChanged: async () => {
                CurrentPage = 1;
                await SearchByCNPJ();
            }); }
        }

        public ObservableCollection<PhilanthropicOrganizationViewModel> List { get { return _list; } set { SetProperty(ref _list, value); } }

        public CityViewModel SelectedCity
        {
            get { return _selected_city; }
            set
            {
                SetProperty(ref _selected_city, value, onChanged: async () =>
                {
                    CurrentPage = 1;
                    await SearchByFilter();
                });
            }
        }

        public PhilanthropicOrganizationViewModel SelectedOrganization
        {
            get { return _selected_organization; }
            set
            {
                // An inactive organization is cleared from the backing field without a notice and
                // returns before the parent is touched, so it never reaches the donation form. Any
                // other value, null included, is copied to the parent and flagged as coming from
                // the filter.
                SetProperty(ref _selected_organization, value, onChanged: () => 
                {
                    if (_selected_organization?.Status == false)
                    {
                        _selected_organization = null;
                        return;
                    }

                    if (ParentViewModel != null)
                    {                        
                        ParentViewModel.SelectedOrganization = value;
                        ParentViewModel.SelectedFromFilter = true;                        
                    }
                });
            }
        }

        public ObservableCollection<GenericItemViewModel> Areas 
        { 
            get { return _areas; } 
            set 
            { 
                // AreasString has no setter, so it is rebuilt from each item's ToString here and
                // announced by hand.
                SetProperty(ref _areas, value, onChanged: () => 
                {
                    _areas_string = new List<string>();
                    foreach (var area in Areas) _areas_string.Add(area.ToString());

                    OnPropertyChanged(nameof(AreasString));
                }); 
            }
        }

        public List<string> AreasString { get { return _areas_string; } }

        /// <summary>
        /// Holds a display text; ListEntitiesByFilter turns it into an area ID by matching
        /// Description.
        /// </summary>
        public string SelectedArea
        {
            get { return _selected_area; }
            set { SetProperty(ref _selected_area, value, onChanged: async () =>
            {
                CurrentPage = 1;
                await SearchByFilter();
            }); }
        }

        public bool IsLoadingMore { get { return _is_loading_more; } set { SetProperty(ref _is_loading_more, value); } }

        #endregion

        /// <summary>
        /// Does nothing while a search or another page load runs, or once CurrentPage has reached
        /// TotalPages. With TotalPages 3 and CurrentPage 1, two calls fetch pages 2 and 3, and a
        /// third returns at once. New items are added to the existing List in place.
        /// </summary>
        public async Task LoadMore()
        {
            if (IsBusy || IsLoadingMore)
            {
                return;
            }

            if (CurrentPage >= TotalPages)
            {
                return;
            }

            try
            {
                _loading_more_token?.Cancel();
                _loading_more_token = new CancellationTokenSource();

                // The page is advanced before the request and set back when it brings nothing, so
                // a failed page is fetched again on the next call.
                CurrentPage++;
                IsLoadingMore = true;

                EntidadeFilantropicaOutput output = null;

                if (SearchType == SearchTypeEnum.CNPJ)
                {
                    output = await ListEntitiesByCNPJ();
                }
                else
                {
                    output = await ListEntitiesByFilter();
                }

                if (output != null)
                {
                    var organizations = output.List.Select(item => PhilanthropicOrganizationViewModel.FromModel(item));

                    foreach(var org in organizations)
                    {
                        List.Add(org);
                    }

                }
                else
                {
                    CurrentPage--;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            finally
            {
                IsLoadingMore = false;
            }
        }

        /// <summary>
        /// Clears the list and resets to page 1 at once, then returns without a request when name,
        /// city and area are all empty. Otherwise it waits 400 ms on a fresh token. If a newer call
        /// cancels that token first, the delay and continuation are cancelled and the await throws
        /// OperationCanceledException. The stale search then ends quietly, leaving only the latest
        /// filter to query.
        /// </summary>
        public async Task SearchByFilter()
        {
            IsBusy = true;
            RefreshingItems = true;
            try
            {
                // The same token is also passed on to the service search, not only to the delay.
                _name_token?.Cancel();
                _name_token = new CancellationTokenSource();
                if (_name_token.IsCancellationRequested)
                {
                    return;
                }

                List?.Clear();

                CurrentPage = 1;

                if (string.IsNullOrWhiteSpace(this.Name) && SelectedCity == null && string.IsNullOrWhiteSpace(SelectedArea))
                {
                    IsBusy = false;
                    RefreshingItems = false;

                    return;
                }

                // The continuation runs on the caller's (main) thread, which the bound list needs,
                // and is awaited through Unwrap, so IsBusy stays set until the request ends.
                await Task.Delay(400, _name_token.Token).
                    ContinueWith(async t =>
                    {
                        try
                        {
                            EntidadeFilantropicaOutput output = await ListEntitiesByFilter();

                            if (output != null)
                            {
                                var organizations = output.List.Select(item => PhilanthropicOrganizationViewModel.FromModel(item));
                                // The list is replaced rather than appended. When the request
                                // brings nothing back, the list stays as it was cleared above.
                                List = new ObservableCollection<PhilanthropicOrganizationViewModel>(organizations);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteException(ex);
                        }
                        finally
                        {
                            IsBusy = false;
                            RefreshingItems = false;
                        }
                    }, _name_token.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
            }
            catch (OperationCanceledException)
            {
                //Nothing to do.
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            finally
            {
                // This also clears IsBusy when the wait was cancelled, because the continuation's
                // own finally never runs in that case.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Works like SearchByFilter with its own token, but does not clear the list first. A blank
        /// CNPJ returns with the old results in place, and an empty answer keeps them too.
        /// </summary>
        public async Task SearchByCNPJ()
        {
            IsBusy = true;
            RefreshingItems = true;
            try
            {
                _cnpj_token?.Cancel();
                _cnpj_token = new CancellationTokenSource();
                if (_cnpj_token.IsCancellationRequested)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(this.CNPJ))
                {
                    IsBusy = false;
                    RefreshingItems = false;

                    return;
                }

                await Task.Delay(400, _cnpj_token.Token).
                    ContinueWith(async t =>
                    {
                        try
                        {
                            EntidadeFilantropicaOutput output = await ListEntitiesByCNPJ();

                            if (output != null)
                            {
                                var organizations = output.List.Select(item => PhilanthropicOrganizationViewModel.FromModel(item));
                                List = new ObservableCollection<PhilanthropicOrganizationViewModel>(organizations);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.WriteException(ex);
                        }
                        finally
                        {
                            IsBusy = false;
                            RefreshingItems = false;
                        }
                    }, _cnpj_token.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
            }
            catch (OperationCanceledException)
            {
                //Nothing to do.
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }
            finally
            {
                IsBusy = false;
            }

        }

        /// <summary>
        /// Maps SelectedArea to its area ID, using 0 when no areas are loaded or no Description
        /// matches, and queries the CurrentPage of results. It returns the output and updates
        /// TotalPages only when at least one item came back. An empty or missing list, or an
        /// exception (which is logged), gives null and leaves TotalPages unchanged.
        /// </summary>
        private async Task<EntidadeFilantropicaOutput> ListEntitiesByFilter()
        {
            try
            {
                int area = 0;
                if (Areas?.Count > 0)
                {
                    GenericItemViewModel genericItem = Areas.FirstOrDefault(i => i.Description.Equals(SelectedArea));
                    area = genericItem?.ID ?? 0;
                }

                // The city is sent as null when none is chosen, and the area is sent as its ID in
                // text form.
                var output = await _service.SearchByFilters(SelectedCity?.IDDNE, area.ToString(), this.Name, _name_token.Token, CurrentPage);

                if (output?.List?.Count > 0)
                {
                    TotalPages = output.Pagination.TotalPages;

                    return output;
                }
            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Follows the same return rule as ListEntitiesByFilter, with the CNPJ as the only
        /// criterion.
        /// </summary>
        private async Task<EntidadeFilantropicaOutput> ListEntitiesByCNPJ()
        {
            try
            {
                var output = await _service.SearchByCNPJ(this.CNPJ, _cnpj_token.Token, CurrentPage);

                if (output?.List?.Count > 0)
                {
                    TotalPages = output.Pagination.TotalPages;

                    return output;
                }

            }
            catch (Exception ex)
            {
                Logger.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Fills the area picker with fixed ID and label pairs. ID 0, Todas, sends the same area
        /// value as a selection that matches nothing.
        /// </summary>
        public void LoadAreas()
        {
            var areas = new ObservableCollection<GenericItemViewModel>();
            areas.Add(new GenericItemViewModel(0, "Todas"));
            areas.Add(new GenericItemViewModel(1, "Assistência Social"));
            areas.Add(new GenericItemViewModel(2, "Saúde"));
            areas.Add(new GenericItemViewModel(3, "Defesa e Proteção Animal"));
            areas.Add(new GenericItemViewModel(4, "Educação"));
            areas.Add(new GenericItemViewModel(6, "Cultura"));

            Areas = areas;
        }

        /// <summary>
        /// Drops the service reference before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            _service = null;

            base.Dispose();
        }
    }
}
