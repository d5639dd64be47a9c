/*
 * Defines view models that raise property-change notifications, are disposable and expose a busy
 * flag.
 */
using System;
using System.ComponentModel;

namespace Symelix.NFP.App.Base
{
    public interface IViewModel : INotifyPropertyChanged, IDisposable
    {
        bool IsBusy { get; set; }
    }
}
