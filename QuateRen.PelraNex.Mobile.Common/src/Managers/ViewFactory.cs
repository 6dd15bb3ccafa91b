using QuateRen.PelraNex.Mobile.Common.ViewModels;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Knows which view shows which view model and builds the pair.
    /// </summary>
    public static class ViewFactory
    {
        private static readonly Dictionary<Type, Type> _viewTypesByViewModel = new();

        public static void Register<TView, TViewModel>() where TView : Page where TViewModel : ViewModel
        {
            _viewTypesByViewModel[typeof(TViewModel)] = typeof(TView);
        }

        /// <summary>
        /// The arguments go to the view model's constructor. The view model's Navigation is set
        /// before activate runs; the view gets the view model as its binding context only after it,
        /// so the bindings first read the initialized values.
        /// </summary>
        public static TView CreatePage<TViewModel, TView>(bool isModal, Action<TViewModel, TView> activate, params object[] args)
            where TViewModel : ViewModel where TView : Page
        {
            if (!_viewTypesByViewModel.TryGetValue(typeof(TViewModel), out Type viewType))
            {
                throw new InvalidOperationException($"No view is registered for {typeof(TViewModel).FullName}.");
            }

            var viewModel = (TViewModel)Activator.CreateInstance(typeof(TViewModel), args is { Length: > 0 } ? args : null);
            var view = (TView)Activator.CreateInstance(viewType);
            viewModel.Navigation ??= new ViewModelNavigation(view.Navigation);
            activate?.Invoke(viewModel, view);
            view.BindingContext = viewModel;
            return view;
        }
    }
}
