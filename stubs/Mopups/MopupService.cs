// Stands in for Mopups.Services.MopupService of the Mopups popup library: a popup stack kept in memory, shown by whoever reads PopupStack (the top item is the visible popup).
using Mopups.Interfaces;
using Mopups.Pages;

namespace Mopups.Services;

public static class MopupService
{
    public static IPopupNavigation Instance { get; } = new PopupNavigation();

    private sealed class PopupNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> _stack = new();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (_stack) return _stack.ToArray(); }
        }

        /// <summary>
        /// The animate argument is ignored and nothing is drawn here, unlike Mopups, which puts the
        /// popup on screen with an animation.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            lock (_stack)
            {
                if (_stack.Contains(page))
                    throw new InvalidOperationException("This popup is on the stack already.");
                _stack.Add(page);
            }
            page.Parent ??= Application.Current?.Windows.FirstOrDefault();
            ((IPageController)page).SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            PopupPage top;
            lock (_stack)
            {
                if (_stack.Count == 0)
                    throw new InvalidOperationException("The popup stack is empty.");
                top = _stack[^1];
            }
            return RemovePageAsync(top, animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            foreach (var page in PopupStack.Reverse())
                await RemovePageAsync(page, animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            lock (_stack)
            {
                if (!_stack.Remove(page))
                    throw new InvalidOperationException("This popup is not on the stack.");
            }
            ((IPageController)page).SendDisappearing();
            if (page.Parent is Window)
                page.Parent = null;
            return Task.CompletedTask;
        }
    }
}
