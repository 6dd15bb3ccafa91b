/*
 * Bindable passenger of a grouped ride, with a plain Id and an observable name plus skipped and
 * passed flags.
 */
namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    public class UIGroupedRidePassenger : ObservableObject
    {
        public long Id { get; set; }

        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private bool _isSkipped;
        public bool IsSkipped
        {
            get => _isSkipped;
            set
            {
                SetProperty(ref _isSkipped, value);
                NotifyPropertyChanged(() => HadAction);
            }
        }

        private bool _isPassed;
        public bool IsPassed
        {
            get => _isPassed;
            set
            {
                SetProperty(ref _isPassed, value);
                NotifyPropertyChanged(() => HadAction);
            }
        }

        /// <summary>
        /// True once the passenger is skipped or passed. Both setters request a HadAction
        /// notification after every set, whether or not the value changed.
        /// </summary>
        public bool HadAction => IsSkipped || IsPassed;
    }
}
