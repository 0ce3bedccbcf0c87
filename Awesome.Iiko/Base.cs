/*
 * Two abstract bases, one for models and one for view models, each raising PropertyChanged in the
 * same way. Called without an argument inside a property, OnPropertyChanged raises the event with
 * that property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Awesome.Iiko.ViewSession.Base
{
    /// <summary>
    /// Base of the plugin's models.
    /// </summary>
    public abstract class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Base of the plugin's view models.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
