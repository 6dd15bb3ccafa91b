using QuateRen.PelraNex.Mobile.Common.ViewModels;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
    /// <summary>
    /// Stores the state as a given ViewModel created its View.
    /// </summary>
    public class SavedViewModelNavigationState
    {
        public Page RootPage { get; }
        public ViewModel RootViewModel { get; }
        /// <summary>
        /// Pages in this list were created after the root.
        /// </summary>
        public IReadOnlyList<Page> ModalStack { get; }

        public SavedViewModelNavigationState(Page rootPage, ViewModel viewModel, IEnumerable<Page> modalStack)
        {
            this.RootPage = rootPage;
            this.RootViewModel = viewModel;

            // A null modal stack is stored as empty, so ModalStack is never null.
            modalStack = modalStack ?? Enumerable.Empty<Page>();
            // ToList copies the pages, so later changes to the caller's collection do not alter
            // the saved state.
            this.ModalStack = modalStack.ToList().AsReadOnly();
        }
    }
}
