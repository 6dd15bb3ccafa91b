/*
 * Keeps each page's ViewModel subscription in step with MAUI navigation. Every navigation
 * (replacing the root page, pushing a modal, popping a modal) first unsubscribes the ViewModels
 * that become hidden or discarded. It then runs the navigation through the wrapped INavigation or
 * Application.Current.MainPage, and finally subscribes the ViewModel of the page that is now
 * visible. All instances share one set of static fields, guarded by one lock: the last root page,
 * a mirror stack of modal pages and two in-flight counters. Once the application is terminated,
 * native modal calls are skipped and modal reads come from a snapshot built from the mirror.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using QuateRen.PelraNex.Mobile.Common.Entities;
using QuateRen.PelraNex.Mobile.Common.Extensions;
using System.Runtime.CompilerServices;
using QuateRen.PelraNex.Mobile.Common.Interfaces;
using QuateRen.PelraNex.Mobile.Common.Logging;
using QuateRen.PelraNex.Mobile.Common.ViewModels;
using System.Linq.Expressions;

namespace QuateRen.PelraNex.Mobile.Common.Managers
{
    /// <summary>
    /// Containes helper methods for handling the navigation.
    /// </summary>
    public class ViewModelNavigation
    {
        /// <summary>
        /// Naming this with 'root' despite it can hold any kind of page.
        /// </summary>
        private static Page _lastNavigatedRootPage;

        /// <summary>
        /// Per-instance navigation used for native modal push/pop and for reading the navigation
        /// and modal stacks. Everything else in the class is static and shared across instances.
        /// </summary>
        private readonly INavigation _implementor;
        /// <summary>
        /// Single lock guarding the last root page, the modal mirror and the counters. It is taken
        /// only for short reads and writes, never across an await.
        /// </summary>
        private static readonly object _navigationLock = new object();
        /// <summary>
        /// Mirror of the modal stack, with the topmost modal on top. It is rebuilt by
        /// SetLastNavigatedRootPage, grows in PushModalAsync and shrinks in PopModalAsync. It is
        /// the source for IsAtModal and for the saved navigation snapshot.
        /// </summary>
        private static Stack<Page> _modalStack = new Stack<Page>();
        /// <summary>
        /// Number of PushToRoot calls currently running, and below it the same for PushModalAsync.
        /// IsNavigating reports true while either is above zero.
        /// </summary>
        private static int _rootNavigationCount;
        private static int _modalNavigationCount;

        /// <summary>
        /// Optional expression that PushToRoot compiles and invokes before building the new page,
        /// logging the result. When it is null the step is skipped and the result is null.
        /// </summary>
        public static Expression<Func<bool>> ExecutePendingTransactions { get; set; }
        /// <summary>
        /// Snapshot of the root page, its ViewModel and the modal mirror. Stack enumeration runs
        /// top-first, so Reverse passes the modals oldest-first. A new object is built on every
        /// read, under the lock.
        /// </summary>
        public static SavedViewModelNavigationState SavedViewModelNavigationState
        {
            get
            {
                lock (_navigationLock)
                {
                    return new SavedViewModelNavigationState(_lastNavigatedRootPage,
                        GetViewModelOfPage(_lastNavigatedRootPage), _modalStack.Reverse());
                }
            }
        }

        /// <summary>
        /// Get the ViewModel of the last page what was navigated to with <see cref="PushToRoot"/>.
        /// </summary>
        public static ViewModel GetLastNavigatedRootPageViewModel()
        {
            lock (_navigationLock)
            {
                // GetViewModelOfPage unwraps FlyoutPage and NavigationPage, so this returns the
                // ViewModel of the visible content rather than of the container.
                return GetViewModelOfPage(_lastNavigatedRootPage);
            }
        }

        /// <summary>
        /// Indicates whether there is an ongoing navigation transaction.
        /// </summary>
        public static bool IsNavigating
        {
            get
            {
                lock (_navigationLock)
                {
                    // True while any root or modal navigation started by this class has
                    // incremented its counter and not yet reached its finally block.
                    return _rootNavigationCount > 0 || _modalNavigationCount > 0;
                }
            }
        }

        /// <summary>
        /// Modal pages, oldest first, so that Last() is the topmost modal. While the app runs they
        /// come from the native INavigation. After termination they come from the snapshot of the
        /// static mirror, which keeps push/pop bookkeeping consistent without touching native
        /// navigation.
        /// </summary>
        private IReadOnlyCollection<Page> ModalStack
        {
            get
            {
                if (!ApplicationLifeCycleManager.IsApplicationTerminated)
                {
                    return _implementor.ModalStack;
                }
                // Each read builds a new snapshot under the lock, so this value reflects the
                // mirror at the moment of the call.
                return SavedViewModelNavigationState.ModalStack;
            }
        }

        public ViewModelNavigation(INavigation implementor)
        {
            _implementor = implementor;
        }

        /// <summary>
        /// Records the new root and resets the mirror from that page's own modal stack. The List
        /// constructor of Stack pushes items in order, so the last (topmost) modal ends up on top.
        /// A null page, or a page with no navigation, leaves the mirror empty.
        /// </summary>
        public static void SetLastNavigatedRootPage(Page rootPage)
        {
            lock (_navigationLock)
            {
                _lastNavigatedRootPage = rootPage;
                _modalStack = new Stack<Page>(rootPage?.Navigation?.ModalStack?.ToList() ?? new List<Page>());
            }
        }

        /// <summary>
        /// Adds the pushed page to the shared mirror so that IsAtModal and the snapshot see it. The
        /// lock is the static one, even though this is an instance method.
        /// </summary>
        private void PushPageToModalStack(Page modalPage)
        {
            lock (_navigationLock)
            { 
                _modalStack.Push(modalPage);
            }
        }

        /// <summary>
        /// Removes the top of the mirror. Stack.Pop throws on an empty stack, and that exception is
        /// not caught here.
        /// </summary>
        private static void PopPageFromModalStack()
        {
            lock (_navigationLock)
            {
                _modalStack.Pop();
            }
        }

        /// <summary>
        /// Unsubscribes the ViewModel bound to the given page, if there is one and it is still
        /// subscribed. Null pages and non-ViewModel contexts only log. Any exception, including one
        /// from Unsubscribe, is logged and swallowed.
        /// </summary>
        public void CallUnsubcribe(Page pageToCallOn)
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubcribe)}: Calling unsubscribe on page: {pageToCallOn?.GetType().FullName}");
                // Also covers a null page: the null-conditional gives null, which fails the type
                // pattern.
                if (pageToCallOn?.BindingContext is not ViewModel viewModel)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubcribe)}: Passedn Page's ViewModel is null, or not type of: {nameof(ViewModel)}. Page type: {pageToCallOn?.GetType().FullName}");
                    return;
                }
                // Checking IsSubscribed first keeps a repeated call from unsubscribing twice.
                if (viewModel.IsSubscribed)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubcribe)}: Unsubscribing page's viewmodel.");
                    viewModel.Unsubscribe();
                    return;
                }
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubcribe)}: Page's was already unsubscribed.");
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubcribe)}: Could not call page's ({pageToCallOn?.GetType().FullName}) {nameof(ViewModel.Unsubscribe)} method, exception occured.");
            }
        }

        /// <summary>
        /// Unsubscribes the ViewModels of the current MainPage. For a FlyoutPage it handles the
        /// Flyout and the Detail in turn, then the FlyoutPage's own binding context. An exception
        /// at any step is logged and ends the method, so later steps are skipped.
        /// </summary>
        private void CallUnsubscribeOnRootPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Unsubscribing Root page viewmodel");

                // The Flyout and Detail contexts are handled separately because the FlyoutPage's
                // own BindingContext, checked below, covers only the container.
                if (Application.Current?.MainPage is FlyoutPage)
                {
                    if (((FlyoutPage)Application.Current.MainPage).Flyout.BindingContext is not ViewModel viewModel1)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Currently seen MasterPage.Master's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    }
                    else if (viewModel1.IsSubscribed)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Unsubscribing root's master viewmodel.");
                        viewModel1.Unsubscribe();
                    }
                    else
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Root's master ViewModel was already unsubscribed.");
                    }

                    if (((FlyoutPage)Application.Current.MainPage).Detail.BindingContext is not ViewModel viewModel2)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Currently seen MasterPage.Detail's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    }
                    else if (viewModel2.IsSubscribed)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Unsubscribing root's detail viewmodel.");
                        viewModel2.Unsubscribe();
                    }
                    else
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Root's detail ViewModel was already unsubscribed.");
                    }
                }


                // Runs for every MainPage, including a FlyoutPage after its children have been
                // handled. A null Application.Current or MainPage ends here with a log entry.
                if (Application.Current?.MainPage?.BindingContext is not ViewModel viewModel)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Currently seen Page's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    return;
                }

                if (viewModel.IsSubscribed)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Unsubscribing root viewmodel.");
                    viewModel.Unsubscribe();
                    return;
                }
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Root ViewModel was already unsubscribed.");
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnRootPageViewModel)}: Could not call the currently seen {nameof(ViewModel)}'s {nameof(ViewModel.Unsubscribe)} method, exception occured. Current viewmodel on screen: {Application.Current?.MainPage?.BindingContext?.GetType()}");
            }
        }

        /// <summary>
        /// Mirror of CallUnsubscribeOnRootPageViewModel. It subscribes the Flyout, Detail and
        /// MainPage ViewModels that are not yet subscribed, and it reads MainPage at call time, so
        /// callers must assign the new root first.
        /// </summary>
        private void CallSubscribeOnRootPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Subscribing Root page viewmodel");

                if (Application.Current?.MainPage is FlyoutPage)
                {// When page is flyoutpage, the detail/master navigation becomes unavailable, hence subscribe action must be done manually
                    if (((FlyoutPage)Application.Current.MainPage).Flyout.BindingContext is not ViewModel viewModel1)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Currently seen FlyoutPage.Master's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    }
                    else if (!viewModel1.IsSubscribed)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Subscribing root's master viewmodel.");
                        viewModel1.Subscribe();
                    }
                    else
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Root's master ViewModel was already subscribed.");
                    }

                    if (((FlyoutPage)Application.Current.MainPage).Detail.BindingContext is not ViewModel viewModel2)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Currently seen FlyoutPage.Detaik's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    }
                    else if (!viewModel2.IsSubscribed)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Subscribing root's detail viewmodel.");
                        viewModel2.Subscribe();
                    }
                    else
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Root's detail ViewModel was already subscribed.");
                    }
                }

                // For a FlyoutPage this is the container's own context, in addition to the Flyout
                // and Detail handled above.
                if (Application.Current?.MainPage?.BindingContext is not ViewModel viewModel)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Currently seen Page's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    return;
                }

                // Skips ViewModels that are already subscribed, so calling this after a pop that
                // already restored the root does not subscribe twice.
                if (!viewModel.IsSubscribed)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Subscribing root viewmodel.");
                    viewModel.Subscribe();
                    return;
                }
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Root ViewModel was already subscribed.");
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeOnRootPageViewModel)}: Could not call the currently seen {nameof(ViewModel)}'s {nameof(ViewModel.Subscribe)} method, exception occured. Current viewmodel on screen: {Application.Current?.MainPage?.BindingContext?.GetType()}");
            }
        }

        /// <summary>
        /// Unsubscribes every modal ViewModel, oldest first, taken from ModalStack (native or
        /// snapshot). Pages whose context is not a ViewModel become null entries and are only
        /// logged. An exception stops the loop for the remaining pages.
        /// </summary>
        private void CallUnsubscribeOnAllModalPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnAllModalPageViewModel)}: Unsubscribing all modal pages");
                // ToList copies the ViewModels first, so Unsubscribe calls cannot disturb the
                // enumeration of the navigation stack.
                List<ViewModel> viewModels = ModalStack?.Select(z => z.BindingContext as ViewModel).ToList();

                if (viewModels == null)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnAllModalPageViewModel)}: ModalStack was null");
                    return;
                }
                foreach (var viewModel in viewModels)
                {
                    if (viewModel == null)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnAllModalPageViewModel)}: Modal's ViewModel was not type of : {nameof(ViewModel)}");
                    }
                    else if (viewModel.IsSubscribed)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnAllModalPageViewModel)}: Unsubscribing {viewModel?.GetType()?.FullName}.");
                        viewModel.Unsubscribe();
                    }
                    else
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnAllModalPageViewModel)}: {viewModel?.GetType()?.FullName} was already Unsubscribed.");
                    }
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeOnAllModalPageViewModel)}: Could not call Unsubscribe on all modal pages. Modal pages in stack: {ModalStack?.Count}");
            }
        }

        /// <summary>
        /// Subscribes the topmost modal's ViewModel. On an empty modal stack Last() throws, and the
        /// catch below logs the error without rethrowing.
        /// </summary>
        private void CallSubscribeLastModalPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastModalPageViewModel)}: Subscribing last modal page");
                // Last() is the topmost page because ModalStack lists modals oldest-first.
                if (ModalStack?.Last()?.BindingContext is not ViewModel viewModel)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastModalPageViewModel)}: The last ModalStack Page's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    return;
                }
                if (!viewModel.IsSubscribed)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastModalPageViewModel)}: Subscribing: {viewModel?.GetType()?.FullName}.");
                    viewModel.Subscribe();
                }
                else
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastModalPageViewModel)}: {viewModel?.GetType()?.FullName} was already Subscribed.");
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastModalPageViewModel)}: Could not call the last modal {nameof(ViewModel)}'s {nameof(ViewModel.Subscribe)} method, exception occured.  Modal pages in stack: {ModalStack?.Count}");
            }
        }

        /// <summary>
        /// Counterpart of CallSubscribeLastModalPageViewModel. PopModalAsync calls it before the
        /// native pop, while the page being removed is still the last entry.
        /// </summary>
        private void CallUnsubscribeLastModalPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastModalPageViewModel)}: Unsubscribing last modal page");
                if (ModalStack?.Last()?.BindingContext is not ViewModel viewModel)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastModalPageViewModel)}: The last ModalStack Page's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    return;
                }
                if (viewModel.IsSubscribed)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastModalPageViewModel)}: Unsubscribing: {viewModel?.GetType()?.FullName}.");
                    viewModel.Unsubscribe();
                    return;
                }
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastModalPageViewModel)}: {viewModel?.GetType()?.FullName} was already Unsubscribed.");
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastModalPageViewModel)}: Could not call the last modal {nameof(ViewModel)}'s {nameof(ViewModel.Unsubscribe)} method, exception occured.  Modal pages in stack: {ModalStack?.Count}");
            }
        }

        /// <summary>
        /// Unsubscribes every page in the wrapped INavigation's navigation stack, bottom to top,
        /// using the same null and failure rules as the modal version. PushToRoot uses it to
        /// release pages of the root being replaced.
        /// </summary>
        private void CallUnsubscibeOnAllNavigationStackedPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscibeOnAllNavigationStackedPageViewModel)}: Unsubscribing all navigationstacked page");
                // Reads the native NavigationStack even after termination. This list has no
                // snapshot fallback the way ModalStack does.
                List<ViewModel> viewModels = _implementor?.NavigationStack?.Select(z => z.BindingContext as ViewModel).ToList();

                if (viewModels == null)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscibeOnAllNavigationStackedPageViewModel)}: NavigationStack was null");
                    return;
                }

                foreach (var viewModel in viewModels)
                {
                    if (viewModel == null)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscibeOnAllNavigationStackedPageViewModel)}: Modal's ViewModel was not type of : {nameof(ViewModel)}");
                    }
                    else if (viewModel.IsSubscribed)
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscibeOnAllNavigationStackedPageViewModel)}: Unsubscribing {viewModel?.GetType()?.FullName}.");
                        viewModel.Unsubscribe();
                    }
                    else
                    {
                        MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                            $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscibeOnAllNavigationStackedPageViewModel)}: {viewModel?.GetType()?.FullName} was already Unsubscribed.");
                    }
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscibeOnAllNavigationStackedPageViewModel)}: Could not call Unsubscribe on all modal pages. Modal pages in stack: {_implementor?.NavigationStack?.Count}");
            }
        }

        /// <summary>
        /// Subscribes the ViewModel of the last page in the native navigation stack. An empty stack
        /// makes Last() throw, which is logged and swallowed.
        /// </summary>
        private void CallSubscribeLastNavigationStackedPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastNavigationStackedPageViewModel)}: Subscribing last navigation stacked page");
                if (_implementor?.NavigationStack?.Last()?.BindingContext is not ViewModel viewModel)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastNavigationStackedPageViewModel)}: The last ModalStack Page's ViewModel is null, or not type of: {nameof(ViewModel)}");
                    return;
                }
                if (!viewModel.IsSubscribed)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastNavigationStackedPageViewModel)}: Subscribing {viewModel?.GetType()?.FullName}.");
                    viewModel.Subscribe();
                }
                else
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastNavigationStackedPageViewModel)}: {viewModel?.GetType()?.FullName} was already Subscibed.");
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallSubscribeLastNavigationStackedPageViewModel)}: Could not call the last modal {nameof(ViewModel)}'s {nameof(ViewModel.Subscribe)} method, exception occured.  Modal pages in stack: {ModalStack?.Count}");
            }
        }

        /// <summary>
        /// Unsubscribes the last navigation-stack page's ViewModel. A missing or non-ViewModel
        /// context is logged at info level rather than debug.
        /// </summary>
        private void CallUnsubscribeLastNavigationStackedPageViewModel()
        {
            try
            {
                MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastNavigationStackedPageViewModel)}: UnSubscribing last navigation stacked page");
                if (_implementor?.NavigationStack?.Last()?.BindingContext is not ViewModel viewModel)
                {
                    MobileLogger.Instance.LogInfo(nameof(ViewModelNavigation) + " at " + nameof(CallUnsubscribeLastNavigationStackedPageViewModel) + ": The last ModalStack Page's ViewModel is null, or not type of: " + nameof(ViewModel));
                    return;
                }
                if (viewModel.IsSubscribed)
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastNavigationStackedPageViewModel)}: Unsubscribing: {viewModel?.GetType()?.FullName}.");
                    viewModel.Unsubscribe();
                }
                else
                {
                    MobileLogger.Instance.LogDebug(nameof(ViewModelNavigation),
                        $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastNavigationStackedPageViewModel)}: {viewModel?.GetType()?.FullName} was already Unsubscribed.");
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex,
                    $"{nameof(ViewModelNavigation)} at {nameof(CallUnsubscribeLastNavigationStackedPageViewModel)}: Could not call the last navigation stacked {nameof(ViewModel)}'s {nameof(ViewModel.Unsubscribe)} method, exception occured.  Navigation stacked pages in stack: {_implementor?.NavigationStack?.Count}");
            }
        }

        /// <summary>
        /// Push the page to the application root.
        /// </summary>
        /// <param name="args">Constructor's parameters for the ViewModel</param>
        public async Task PushToRoot<TViewModel>(Action<TViewModel, Page> activateAction, string reason = null, params object[] args)
            where TViewModel : ViewModel
        {
            // Calls made off the UI thread re-enter this method on the main thread and return. The
            // counters are therefore incremented only once, by the inner call.
            if (!Microsoft.Maui.ApplicationModel.MainThread.IsMainThread)
            {
                await Microsoft.Maui.Controls.Device.InvokeOnMainThreadAsync(async () =>
                {
                    await PushToRoot(activateAction, reason, args);
                });
                return;
            }

            try
            {
                lock (_navigationLock)
                {
                    // Counted so IsNavigating reports true while the new root page is being built
                    // and installed.
                    _rootNavigationCount++;
                }

                // Compile runs on every call. Both null-conditionals keep the result null when no
                // expression is set.
                var executePendingTransactionsResult = ExecutePendingTransactions?.Compile()?.Invoke();
                MobileLogger.Instance.LogInfo($"HACK: {nameof(executePendingTransactionsResult)}={executePendingTransactionsResult}");

                // Builds the page and its ViewModel through ViewFactory with the constructor
                // arguments. The boolean passed here is false, where the modal overload passes
                // true.
                Page page = ViewFactory.CreatePage<TViewModel, Page>(false, activateAction, args);

                await PushToRoot(page, reason);
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, nameof(ViewModelNavigation) +
                    " Exception occured");
                // Rethrown after logging, so callers see the failure. The finally block still
                // decrements the counter.
                throw;
            }
            finally
            {
                _rootNavigationCount--;
            }
        }

        /// <summary>
        /// Replaces Application.Current.MainPage. It first releases the old root's modals,
        /// navigation stack and root ViewModels, then installs the page, records it and subscribes
        /// its ViewModels. The audit source is the outgoing root's ViewModel type, read before the
        /// swap.
        /// </summary>
        private async Task PushToRoot(Page page, string reason = null)
        {
            AuditLogger.Instance.LogAudit(CommonMobileEnumValues.AuditGeneralActionType.PageNavigation, GetLastNavigatedRootPageViewModel()?.GetType().GetAuditDescriptorName() ?? string.Empty, $"Navigating to: { page.GetType().GetAuditDescriptorName() } { (string.IsNullOrEmpty(reason) ? "" : ("Reason: " + reason))}");

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // On iOS the modals are actually popped before the root is replaced. Each pop
                // subscribes the page below it, and the last pop re-subscribes the old root, which
                // the unsubscribe call below then releases again.
                await PopAllModalAsync();
            }
            else
            {
                // On other platforms the modal pages are not popped, only their ViewModels are
                // unsubscribed. The mirror is then reset from the new root's modal stack.
                CallUnsubscribeOnAllModalPageViewModel();
            }

            CallUnsubscibeOnAllNavigationStackedPageViewModel();

            CallUnsubscribeOnRootPageViewModel();

            // The assignment must precede SetLastNavigatedRootPage and
            // CallSubscribeOnRootPageViewModel. Both read the new page: the mirror from its
            // Navigation.ModalStack, and the subscriptions from MainPage.
            Application.Current.MainPage = page;
            SetLastNavigatedRootPage(Application.Current.MainPage);

            CallSubscribeOnRootPageViewModel();
        }

        /// <summary>
        /// Pushes a modal. It unsubscribes whatever is visible, pushes natively on the main thread
        /// unless the app is terminated, records the page in the mirror, and subscribes its
        /// ViewModel. Exceptions are not caught here, but the counter is still decremented.
        /// </summary>
        public async Task PushModalAsync(Page page, bool animated = true, string reason = null)
        {
            try
            {
                lock (_navigationLock)
                {
                    _modalNavigationCount++;
                }

                MobileLogger.Instance.LogInfo("Navigating with pushing modal to: " + page.GetType().Name);

                // The audit source is the type of the topmost modal page itself, not its
                // ViewModel. Only when there is no modal does it fall back to the root ViewModel's
                // type.
                string auditSource = ModalStack.LastOrDefault()?.GetType().GetAuditDescriptorName() ?? string.Empty;
                if (string.IsNullOrEmpty(auditSource))
                {
                    auditSource = GetLastNavigatedRootPageViewModel()?.GetType().GetAuditDescriptorName() ?? string.Empty;
                }

                AuditLogger.Instance.LogAudit(CommonMobileEnumValues.AuditGeneralActionType.PushModal, auditSource,
                    $"Navigating to: {page.GetType().GetAuditDescriptorName()} {(string.IsNullOrEmpty(reason) ? "" : ("Reason: " + reason))}");

                // With no modals open the visible ViewModels belong to the root. Otherwise every
                // modal ViewModel is unsubscribed, including ones below the top.
                if (ModalStack.Count == 0)
                {
                    CallUnsubscribeOnRootPageViewModel();
                }
                else
                {
                    CallUnsubscribeOnAllModalPageViewModel();
                }

                MobileLogger.Instance.LogInfo($"{nameof(ViewModelNavigation)} at {nameof(PushModalAsync)}: Before pushing page={page.GetType().Name}");
                // After termination the native push is skipped, but the mirror is still updated
                // below. ModalStack then reads from the mirror, so the new page becomes its last
                // entry.
                if (!ApplicationLifeCycleManager.IsApplicationTerminated)
                {
                    await Microsoft.Maui.Controls.Device.InvokeOnMainThreadAsync(async () =>
                    {
                        await _implementor.PushModalAsync(page, animated);
                    });
                }
                MobileLogger.Instance.LogInfo($"{nameof(ViewModelNavigation)} at {nameof(PushModalAsync)}: After pushing page={page.GetType().Name}");

                // The mirror is updated only after the native push completes. If that push throws,
                // the mirror and subscriptions stay unchanged.
                PushPageToModalStack(page);
                CallSubscribeLastModalPageViewModel();
            }
            finally
            {
                lock (_navigationLock)
                {
                    _modalNavigationCount--;
                }
            }
        }

        /// <summary>
        /// Builds the page and ViewModel with ViewFactory, passing true and no constructor
        /// arguments, then delegates to the Page overload with the same animation and reason.
        /// </summary>
        public Task PushModalAsync<TViewModel>(Action<TViewModel, Page> activateAction, bool animated = true, string reason = null) where TViewModel : ViewModel
        {
            return PushModalAsync(ViewFactory.CreatePage<TViewModel, Page>(true, activateAction), animated, reason);
        }

        /// <summary>
        /// Pops modals one by one through PopModalAsync, so each pop updates the mirror and
        /// subscriptions. After the final pop the root ViewModel is subscribed again.
        /// </summary>
        public async Task PopAllModalAsync()
        {
            MobileLogger.Instance.LogInfo("Popping all modal pages from modalstack");
            // Loops until the stack is empty. A pop that throws is logged and the loop stops, so
            // a pop that keeps failing cannot hold up the caller.
            while (ModalStack?.Any() == true)
            {
                try
                {
                    // When the app is terminated, ModalStack reads the mirror, which each call
                    // shrinks by one. The loop therefore also ends when no native pop happens.
                    await PopModalAsync();
                }
                catch (Exception ex)
                {
                    MobileLogger.Instance.LogException(ex, nameof(ViewModelNavigation) + " at " + nameof(PopAllModalAsync) + ": Could not pop modal, exception occured.");
                    break;
                }
            }
        }

        /// <summary>
        /// Pops the topmost modal. It unsubscribes the departing ViewModel while it is still last,
        /// pops natively unless terminated, pops the mirror, and then subscribes whichever page is
        /// now visible.
        /// </summary>
        public async Task PopModalAsync(bool animated = true, string reason = null)
        {
            MobileLogger.Instance.LogInfo("Navigating with popping modal");

            // Same audit-source rule as PushModalAsync: the top modal page's type, or else the
            // root ViewModel's type.
            string auditSource = ModalStack.LastOrDefault()?.GetType().GetAuditDescriptorName() ?? string.Empty;
            if (string.IsNullOrEmpty(auditSource))
            {
                auditSource = ViewModelNavigation.GetLastNavigatedRootPageViewModel()?.GetType().GetAuditDescriptorName() ?? string.Empty;
            }

            AuditLogger.Instance.LogAudit(CommonMobileEnumValues.AuditGeneralActionType.PopModal, auditSource, 
                string.IsNullOrEmpty(reason) ? "" : ("Reason: " + reason));

            // Runs before the pop because afterwards Last() would point to the page underneath.
            CallUnsubscribeLastModalPageViewModel();
            if (!ApplicationLifeCycleManager.IsApplicationTerminated)
            {
                await Microsoft.Maui.Controls.Device.InvokeOnMainThreadAsync(async () =>
                {
                    return await _implementor.PopModalAsync(animated);
                });
            }
            // Stack.Pop throws when the mirror is already empty. There is no try here, so that
            // exception reaches the caller, and in PopAllModalAsync it is caught and the loop
            // stops.
            PopPageFromModalStack();

            // Re-read after the pop. For example, with two modals open one remains, and that
            // page's ViewModel is subscribed. With one modal open none remain, and the root's
            // ViewModels are subscribed.
            if (ModalStack.Count == 0)
            {
                CallSubscribeOnRootPageViewModel();
            }
            else
            {
                CallSubscribeLastModalPageViewModel();
            }
        }

        /// <summary>
        /// Checks the mirror, not the native stack. It returns true only when the top modal's
        /// BindingContext is a TViewModel, including derived types. It returns false when no modal
        /// is open or the check throws.
        /// </summary>
        public bool IsAtModal<TViewModel>()
            where TViewModel : ViewModel
        {
            try
            {
                lock(_navigationLock) {
                    if (!_modalStack.Any())
                    {
                        return false;
                    }
                    return _modalStack.Peek().BindingContext is TViewModel;
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, "Querying topmost modal page's viewmodel type failed.");

                return false;
            }
        }

        /// <summary>
        /// Same lookup as GetLastNavigatedRootPageViewModel, but any exception is logged and null
        /// is returned instead of propagating.
        /// </summary>
        public static ViewModel GetCurrentRootViewModel()
        {
            try
            {
                lock (_navigationLock)
                {
                    return GetViewModelOfPage(_lastNavigatedRootPage);
                }
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, nameof(ViewModelNavigation) +
                    " at " + nameof(GetCurrentRootViewModel) +
                    ": Could not get current viewmodel.");

                return null;
            }
        }

        public static bool IsCurrentRootViewModelOfType<T>()
            where T : ViewModel
        {
            // A null result, meaning no root or no ViewModel, gives false for every T.
            return GetCurrentRootViewModel() is T;
        }

        /// <summary>
        /// Resolves the ViewModel for the content a page shows. For a FlyoutPage it uses the
        /// Detail's context, for a NavigationPage the root page's context, and otherwise the page's
        /// own. Only one level is unwrapped: a FlyoutPage whose Detail is a NavigationPage returns
        /// that NavigationPage's context.
        /// </summary>
        public static ViewModel GetViewModelOfPage(Page page)
        {
            try
            {
                if (page == null)
                {
                    return null;
                }

                if (page is FlyoutPage flyoutPage)
                {
                    // A null Detail throws here, and the catch below turns that into a logged null
                    // result.
                    return flyoutPage.Detail.BindingContext as ViewModel;
                }

                if (page is NavigationPage navigationPage)
                {
                    return navigationPage.RootPage.BindingContext as ViewModel;
                }

                // The as casts give null for contexts that are not ViewModels rather than
                // throwing.
                return page.BindingContext as ViewModel;
            }
            catch (Exception ex)
            {
                MobileLogger.Instance.LogException(ex, nameof(ViewModelNavigation) +
                    " at " + nameof(GetViewModelOfPage) +
                    ": Could not get ViewModel of " + nameof(page) + "=" + page);

                return null;
            }
        }
    }
}
