/*
 * Drives a modal cost-centre picker. Initialize takes the caller's list, marks the preselected
 * entry and stores the callback. SearchString filters that list into DisplayableCostCenters, and
 * selecting marks one entry; a typed name can also be added as a dynamic entry and selected.
 * Finishing or going back pops the modal and only then hands the choice, or null, to the callback.
 */
using System.Collections.ObjectModel;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Managers;
using QuateRen.PelraNex.Mobile.Common.UIHelpers;

namespace QuateRen.PelraNex.Mobile.Common.ViewModels
{
    /// <summary>
    /// Picks one cost centre from a list or a typed-in one. The callback gets the choice when
    /// finished, or null when the user went back.
    /// </summary>
    public class CostCenterChooserViewModel : ViewModel
    {
        /// <summary>
        /// After Initialize this holds the caller's own list, so added dynamic entries and
        /// IsSelected changes show up in that list too.
        /// </summary>
        private List<UICostCenter> _costCenters = new();
        private bool _isCostCenterRequired;
        private Action<UICostCenter> _callback;
        private string _searchString;
        private string _customCostCenter;
        private bool _isDynamicCostCenterAllowed;

        public ObservableCollection<UICostCenter> DisplayableCostCenters { get; } = new();

        public bool IsLoading => false;

        /// <summary>
        /// Picks the empty-state text: the no-predefined text when the list is empty, otherwise the
        /// no-match text for the search.
        /// </summary>
        public string NoCostCenterAvailableText => TranslationManager.InstanceInIOCContainer.GetTranslationByKeyForCurrentCulture(
            _costCenters.Count == 0 ? "CostCenterChooserViewNoPredefinedCostCenter" : "CostCenterChooserViewNoDisplayableCostCenter");

        public string SearchString
        {
            get => _searchString;
            set
            {
                if (SetProperty(ref _searchString, value))
                {
                    RefreshDisplayableCostCenters();
                }
            }
        }

        public string CustomCostCenter
        {
            get => _customCostCenter;
            set => SetProperty(ref _customCostCenter, value);
        }

        public bool IsDynamicCostCenterAllowed
        {
            get => _isDynamicCostCenterAllowed;
            set => SetProperty(ref _isDynamicCostCenterAllowed, value);
        }

        public Command OnBackButtonPressedCommand => new(async () => await CloseAsync(null));

        public Command SelectCostCenterCommand => new(parameter =>
        {
            // Walks the whole list, including entries hidden by the search, so choosing one clears
            // every other mark.
            foreach (var costCenter in _costCenters)
            {
                costCenter.IsSelected = costCenter == parameter;
            }
        });

        public Command AddDynamicCostCenterCommand => new(() =>
        {
            if (string.IsNullOrWhiteSpace(CustomCostCenter))
            {
                return;
            }

            var costCenter = new UICostCenter { Name = CustomCostCenter.Trim(), IsDynamic = true };
            _costCenters.Add(costCenter);
            CustomCostCenter = null;
            // The SearchString setter refreshes only when the value changed. The explicit refresh
            // below covers the case where it was already null, so the new entry still appears.
            SearchString = null;
            RefreshDisplayableCostCenters();
            SelectCostCenterCommand.Execute(costCenter);
        });

        public Command FinishCostCenterChooseCommand => new(async () =>
        {
            var selected = _costCenters.FirstOrDefault(costCenter => costCenter.IsSelected);
            // A required choice with nothing marked shows an alert and keeps the chooser open;
            // when a choice is not required, null is a valid result.
            if (selected == null && _isCostCenterRequired)
            {
                var translationManager = TranslationManager.InstanceInIOCContainer;
                await DialogHelper.DisplayAlertDialog(translationManager.GetTranslationByKeyForCurrentCulture("CostCenterChooserViewModelCostCenterRequiredTitle"),
                    translationManager.GetTranslationByKeyForCurrentCulture("CostCenterChooserViewModelCostCenterRequiredContent"),
                    translationManager.GetTranslationByKeyForCurrentCulture("CostCenterChooserViewModelCostCenterRequiredOk"));
                return;
            }

            await CloseAsync(selected);
        });

        public void Initialize(List<UICostCenter> costCenters, UICostCenter selectedCostCenter, bool dynamicCcAllowed, bool ccRequired, Action<UICostCenter> callback)
        {
            _costCenters = costCenters ?? new List<UICostCenter>();
            foreach (var costCenter in _costCenters)
            {
                // Matches by Name, so every entry sharing the preselected name is marked, and
                // Finish takes the first of them. With no preselection, only entries whose Name is
                // null are marked.
                costCenter.IsSelected = costCenter.Name == selectedCostCenter?.Name;
            }

            IsDynamicCostCenterAllowed = dynamicCcAllowed;
            _isCostCenterRequired = ccRequired;
            _callback = callback;
            RefreshDisplayableCostCenters();
        }

        private void RefreshDisplayableCostCenters()
        {
            DisplayableCostCenters.Clear();
            // An empty or whitespace search shows everything. Otherwise a case-insensitive
            // substring test runs on the trimmed text, so " ab " matches "Lab", and entries
            // without a Name drop out.
            foreach (var costCenter in _costCenters.Where(costCenter => string.IsNullOrWhiteSpace(SearchString)
                || costCenter.Name?.Contains(SearchString.Trim(), StringComparison.OrdinalIgnoreCase) == true))
            {
                DisplayableCostCenters.Add(costCenter);
            }

            NotifyPropertyChanged(nameof(NoCostCenterAvailableText));
        }

        private async Task CloseAsync(UICostCenter selected)
        {
            await Navigation.PopModalAsync(true, "Cost center chooser closed");
            _callback?.Invoke(selected);
        }
    }
}
