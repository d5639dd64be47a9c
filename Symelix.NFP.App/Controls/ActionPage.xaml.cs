/*
 * A Xamarin.Forms page that keeps a list of toolbar actions and raises ActionItemsUpdated whenever
 * that list changes. On iOS, AddItems also puts buttons into the page toolbar: a single item goes
 * in as-is, while several are folded into one add-icon button that opens an action sheet listing
 * their texts. ClearItems empties the toolbar on iOS and the list, then raises the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Symelix.NFP.App.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Symelix.NFP.App.Controls
{
    public class ActionPage : ContentPage
    {
        public event Action ActionItemsUpdated;

        public void OnActionItemUpdated()
        {
            ActionItemsUpdated?.Invoke();
        }

        public List<ToolbarItem> ActionItems { get; set; }

        public FileImageSource MainFloatingButtonIcon { get; set; }

        public async Task DisplayActions()
        {
            var actions = ActionItems.Select(a => a.Text);

            var result = await DisplayActionSheet(null, "Cancelar", null, actions.ToArray());

            // Items are matched by Text, so with duplicate texts only the first item's command
            // runs; cancelling gives no match and nothing executes.
            ActionItems.FirstOrDefault(a => a.Text == result)?.Command?.Execute(null);
        }

        public ActionPage()
        {
        }

        public void AddItems(params ToolbarItem[] items)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // The toolbar edit is queued to the main thread, so it may run after the list
                // update and event below.
                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        if (items?.Length > 1)
                        {
                            ToolbarItems.Add(new ToolbarItem
                            {
                                Icon = "ic_add", 
                                Command = new Command(async () => { await DisplayActions(); })
                            });
                        }
                        else if (items?.Length == 1)
                        {
                            ToolbarItems.Add(items.Single());
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex, nameof(AddItems));
                    }
                });
            }

            // The list is created lazily and stays null until the first AddItems call.
            ActionItems = ActionItems ?? new List<ToolbarItem>();
            ActionItems.AddRange(items);

            ActionItemsUpdated?.Invoke();
   
        }

        public void ClearItems()
        {
            // When no items were ever added, nothing is cleared and the event is not raised.
            if (ActionItems?.Count > 0)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    try
                    {
                        Device.BeginInvokeOnMainThread(() => { ToolbarItems?.Clear(); });
                    }
                    catch (Exception ex)
                    {
                        Logger.WriteException(ex, nameof(ClearItems));
                    }
                }
                ActionItems?.Clear();
                ActionItemsUpdated?.Invoke();
            }
        }
    }
}
