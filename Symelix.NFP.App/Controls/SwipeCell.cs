/*
 * Takes menu items through LeftActions and RightActions and, on iOS, moves them into the cell's
 * ContextActions. Each collection is created on first access with its change handler attached.
 * Additions go through UpdateContextActions, which inserts left items at the front and right items
 * at the end, then empties the source collection.
 */
using System.Collections.Specialized;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace Symelix.NFP.App.Controls
{
	public class SwipeCell : ViewCell
	{
		private ObservableCollection<MenuItem> _leftActions;

		public ObservableCollection<MenuItem> LeftActions
		{
			get
			{
				if (_leftActions == null)
				{
					_leftActions = new ObservableCollection<MenuItem>();
					_leftActions.CollectionChanged += LeftActions_CollectionChanged;
				}

				return _leftActions;
			}
		}

		private ObservableCollection<MenuItem> _rightActions;

		public ObservableCollection<MenuItem> RightActions
		{
			get
			{
				if (_rightActions == null)
				{
					_rightActions = new ObservableCollection<MenuItem>();
					_rightActions.CollectionChanged += RightActions_CollectionChanged;
				}

				return _rightActions;
			}
		}

		void LeftActions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateContextActions(sender, e, true);
		}

		void RightActions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateContextActions(sender, e, false);
		}

		void UpdateContextActions(object sender, NotifyCollectionChangedEventArgs actions, bool left = true)
		{
         // Only iOS Add events move items. Other platforms and other actions, including the Reset
         // raised by the Clear below, leave both lists untouched.
         if (Device.RuntimePlatform == Device.iOS && actions.Action == NotifyCollectionChangedAction.Add)
         {
            foreach (MenuItem item in actions.NewItems)
            {
               int index = left ? 0 : ContextActions.Count;
               ContextActions.Insert(index, item);
            }

            ((ObservableCollection<MenuItem>)sender).Clear();
         }
      }
   }
}
