using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MvvmCross.Core.ViewModels;
using MvvmCross.Core.Views;
using NormeTo.Core;
using QuasaDex.Core.Core;

namespace NormeTo.Console
{
    /// <summary>
    /// The presenter of the MvvmCross stand-in: keeps the shown screens (view models) and tells NMViewModels when they
    /// are about to show or leave. Screens are stacked; the screen whose code asked for a new one is its owner:
    /// - the owner is the top of its stack: the new screen goes on top;
    /// - the owner already has screens above it, or has tabs: the new screen becomes a tab of the owner (the screens
    ///   above it form the first tab), as a phone's root screen hosts its tabs;
    /// - a screen that shows another one while it starts is a container: closing the screens of a navigation
    ///   (CloseNavigatedModalViewModelHint) closes down to it, and it closes with its last screen;
    /// - a screen of a type that is open already: the screens go back to that one, and the new one replaces it;
    ///   asked for with clear-top, the open one itself comes back (as on the phone);
    /// - a screen that is the first of a tab, asked for by the side menu of its tab host: that tab shows.
    /// The presentation parameters of NormeTo.Core (clear the back stack, switch tab) are followed.
    /// </summary>
    public sealed class ConsolePresenter : IMvxViewPresenter
    {
        /// <summary>Whose code runs: navigation asked for in this flow belongs to this screen.</summary>
        public sealed class Owner
        {
            public IMvxViewModel ViewModel;
            public volatile bool Starting;
            /// <summary>The tab host whose command (its side menu) runs.</summary>
            public IMvxViewModel Menu;
        }

        private sealed class Screen
        {
            public IMvxViewModel ViewModel;
            public bool IsContainer;
            public List<List<Screen>> Tabs;
            public int ActiveTab;
        }

        private static readonly AsyncLocal<Owner> Current = new AsyncLocal<Owner>();

        private readonly List<Screen> _screens = new List<Screen>();
        private readonly UiThread _ui;
        private readonly Action<string> _print;
        private IMvxViewModel _visible;

        public ConsolePresenter(UiThread ui, Action<string> print)
        {
            _ui = ui;
            _print = print;
        }

        public static Owner CurrentOwner => Current.Value;

        /// <summary>Counts the changes of the visible screen.</summary>
        public int Version { get; private set; }

        public IMvxViewModel Visible => _visible;

        /// <summary>Raised on the UI thread when another screen becomes visible.</summary>
        public event Action<IMvxViewModel, IMvxViewModel> VisibleChanged;

        /// <summary>The screens from the bottom to the visible one (tab hosts included).</summary>
        public IList<IMvxViewModel> Path => PathScreens().Select(p => p.screen.ViewModel).ToList();

        /// <summary>The tab hosts on the way to the visible screen, the app's first: their tabs (the root screen of each) and the active one.</summary>
        public IList<(IList<IMvxViewModel> tabs, int active)> Tabs()
        {
            return TabHosts().Select(h => ((IList<IMvxViewModel>)h.Tabs.Select(t => t[0].ViewModel).ToList(), h.ActiveTab)).ToList();
        }

        /// <summary>Runs <paramref name="action"/> as code of <paramref name="viewModel"/>.</summary>
        public static void RunAs(IMvxViewModel viewModel, Action action)
        {
            RunAs(new Owner { ViewModel = viewModel }, action);
        }

        public static void RunAs(Owner owner, Action action)
        {
            var previous = Current.Value;
            Current.Value = owner;
            try
            {
                action();
            }
            finally
            {
                Current.Value = previous;
            }
        }

        public void Show(MvxViewModelRequest request)
        {
            var owner = Current.Value;
            _ui.Enqueue(() => ShowNow(request, owner));
        }

        public void Close(IMvxViewModel viewModel)
        {
            _ui.Enqueue(() => Change(() => Remove(viewModel)));
        }

        public void ChangePresentation(MvxPresentationHint hint)
        {
            _ui.Enqueue(() => Change(() =>
            {
                var stack = VisibleStack();
                if (stack == null)
                    return;
                if (hint is CloseNavigatedModalViewModelHint)
                {
                    var container = stack.Count < 2 ? -1 : stack.FindLastIndex(stack.Count - 2, s => s.IsContainer);
                    foreach (var screen in stack.Skip(container < 0 ? stack.Count - 1 : container).ToList())
                        Remove(screen.ViewModel);
                }
                else if (hint is DismissToRootViewPresentationHint)
                {
                    stack.RemoveRange(1, stack.Count - 1);
                }
                else if (hint is CloseBottomSheetPresentationHint)
                {
                    Remove(stack[stack.Count - 1].ViewModel);
                }
                else
                {
                    _print("(presentation hint " + hint.GetType().Name + " has no meaning here)");
                }
            }));
        }

        /// <summary>
        /// The user goes back: the visible screen closes, unless only containers are below it; on the first screen of
        /// a tab the app's first tab shows (as the phone's tab bar goes back to its start).
        /// </summary>
        public bool Back()
        {
            var stack = VisibleStack();
            var app = TabHosts().FirstOrDefault();
            if (stack != null && stack.Take(stack.Count - 1).Any(s => !s.IsContainer))
                Change(() => Remove(_visible));
            else if (app != null && app.ActiveTab > 0)
                Change(() => app.ActiveTab = 0);
            else
                return false;
            return true;
        }

        /// <summary>Shows tab path[0] of the app, then tab path[1] of the screen that hosts tabs in it, ...</summary>
        public void SwitchTab(IList<int> path)
        {
            var hosts = new List<Screen>();
            var stack = _screens;
            foreach (var index in path)
            {
                var host = stack.LastOrDefault();
                if (host?.Tabs == null || index < 0 || index >= host.Tabs.Count)
                {
                    _print("(no such tab)");
                    return;
                }
                hosts.Add(host);
                stack = host.Tabs[index];
            }
            Change(() =>
            {
                for (var i = 0; i < path.Count; i++)
                    hosts[i].ActiveTab = path[i];
            });
        }

        /// <summary>The phone leaves the app or comes back to it: the visible screen leaves or shows again.</summary>
        public void VisibleWillDisappear() => Disappear(_visible);

        public void VisibleWillAppear() => Appear(_visible);

        private void ShowNow(MvxViewModelRequest request, Owner owner)
        {
            // the side menu chooses a tab; clear-top brings an open screen back: neither makes a new view model
            var menu = owner?.Menu != null ? Find(owner.Menu).screen : null;
            var tab = menu?.Tabs?.FindIndex(t => t[0].ViewModel.GetType() == request.ViewModelType) ?? -1;
            // (the phone has no NewRemittanceRootViewModel screen: the transfer screen it shows is the root of its tab)
            var type = request.ViewModelType == typeof(NewRemittanceRootViewModel) ? typeof(NewRemittanceViewModel) : request.ViewModelType;
            var open = PresentationParameters.IsClearPresentationRequest(request) ? PathScreens().LastOrDefault(p => p.screen.ViewModel.GetType() == type) : default;
            if (tab >= 0)
            {
                Change(() => menu.ActiveTab = tab);
                return;
            }
            if (open.screen != null)
            {
                Change(() => open.stack.RemoveRange(open.stack.IndexOf(open.screen) + 1, open.stack.Count - open.stack.IndexOf(open.screen) - 1));
                return;
            }

            var starting = new Owner { Starting = true };
            var previous = Current.Value;
            IMvxViewModel viewModel;
            try
            {
                Current.Value = starting;
                viewModel = request.ViewModelType == typeof(MapFilterMenuViewModel) ? FilterMenu(request) : new MvxViewModelLoader().LoadViewModel(request);
            }
            catch (Exception e)
            {
                _print("(" + request.ViewModelType.Name + " could not be opened: " + e.GetBaseException().Message + ")");
                return;
            }
            finally
            {
                starting.Starting = false;
                Current.Value = previous;
            }
            starting.ViewModel = viewModel;

            Change(() => Place(new Screen { ViewModel = viewModel }, request, owner));
        }

        /// <summary>The map's filter menu is a popup that its view builds with the filter the map hands on.</summary>
        private static IMvxViewModel FilterMenu(MvxViewModelRequest request)
        {
            var viewModel = new MapFilterMenuViewModel((MapFilterType)Enum.Parse(typeof(MapFilterType), request.ParameterValues["Value"]));
            viewModel.RequestedBy = request.RequestedBy;
            viewModel.Start();
            return viewModel;
        }

        private void Place(Screen screen, MvxViewModelRequest request, Owner owner)
        {
            var found = owner?.ViewModel != null ? Find(owner.ViewModel) : default;
            var host = found.screen;
            if (host != null && owner.Starting)
                host.IsContainer = true;

            var switchTab = PresentationParameters.IsSwitchTabPresentationRequest(request) ? PresentationParameters.GetTabIndex(request) : -1;

            if (host != null && (host.Tabs != null || found.stack.IndexOf(host) < found.stack.Count - 1))
            {
                if (host.Tabs == null)
                {
                    var index = found.stack.IndexOf(host);
                    host.Tabs = new List<List<Screen>> { found.stack.Skip(index + 1).ToList() };
                    found.stack.RemoveRange(index + 1, found.stack.Count - index - 1);
                }
                if (switchTab >= 0 && switchTab < host.Tabs.Count)
                {
                    host.ActiveTab = switchTab;
                    var tab = host.Tabs[switchTab];
                    if (tab[tab.Count - 1].ViewModel.GetType() != screen.ViewModel.GetType())
                        tab.Add(screen);
                }
                else
                {
                    host.Tabs.Add(new List<Screen> { screen });
                    if (switchTab >= 0)
                        host.ActiveTab = host.Tabs.Count - 1;
                }
                return;
            }

            var stack = host != null ? found.stack : VisibleStack() ?? _screens;
            // a screen that is open already: the screens go back to it and the new one takes its place (one asked for
            // with parameters, e.g. an order to edit, opens over the screens as on the phone, unless it hosts the tabs)
            var open = PathScreens().FirstOrDefault(p => p.screen.ViewModel.GetType() == screen.ViewModel.GetType());
            if (request.ParameterValues?.Count > 0 && open.screen?.Tabs == null)
                open = default;
            if (open.screen != null)
            {
                stack = open.stack;
                stack.RemoveRange(stack.IndexOf(open.screen), stack.Count - stack.IndexOf(open.screen));
            }
            if (PresentationParameters.IsClearPresentationRequest(request))
                stack.Clear();
            stack.Add(screen);
        }

        private void Remove(IMvxViewModel viewModel)
        {
            var found = Find(viewModel);
            if (found.screen == null)
                return;
            found.stack.Remove(found.screen);
            if (found.stack.Count == 0 && found.host != null)
            {
                found.host.Tabs.Remove(found.stack);
                if (found.host.Tabs.Count == 0)
                    found.host.Tabs = null;
                else
                    found.host.ActiveTab = Math.Min(found.host.ActiveTab, found.host.Tabs.Count - 1);
            }
            // a container closes with its last screen
            var stack = VisibleStack();
            if (stack != null && stack.Count > 0 && stack[stack.Count - 1].IsContainer && stack[stack.Count - 1].Tabs == null && ReferenceEquals(viewModel, _visible))
                Remove(stack[stack.Count - 1].ViewModel);
        }

        /// <summary>Applies a change of the screens; the screen that stops being visible leaves, the new one shows.</summary>
        private void Change(Action change)
        {
            var hostsBefore = Hosts();
            change();
            var now = VisibleStack()?.LastOrDefault()?.ViewModel;
            var hosts = Hosts();
            if (ReferenceEquals(now, _visible) && hosts.SequenceEqual(hostsBefore))
                return;
            var before = _visible;
            if (!ReferenceEquals(now, before))
                Disappear(before);
            // a tab host shows while the first screen of one of its tabs is visible
            foreach (var host in hostsBefore.Except(hosts))
                Disappear(host);
            foreach (var host in hosts.Except(hostsBefore))
                Appear(host);
            if (ReferenceEquals(now, before))
                return;
            _visible = now;
            Version++;
            Appear(now);
            VisibleChanged?.Invoke(before, now);
        }

        /// <summary>The tab hosts that show with the visible screen, outermost first.</summary>
        public IList<IMvxViewModel> VisibleHosts => Hosts();

        private List<IMvxViewModel> Hosts()
        {
            var hosts = new List<IMvxViewModel>();
            var stack = _screens;
            while (stack.Count > 0 && stack[stack.Count - 1].Tabs != null)
            {
                // a screen opened over the first screen of a tab covers the hosts around it
                if (stack != _screens && stack.Count > 1)
                    hosts.Clear();
                hosts.Add(stack[stack.Count - 1].ViewModel);
                stack = stack[stack.Count - 1].Tabs[stack[stack.Count - 1].ActiveTab];
            }
            if (stack != _screens && stack.Count > 1)
                hosts.Clear();
            return hosts;
        }

        private static void Appear(IMvxViewModel viewModel)
        {
            if (viewModel is NMViewModel nmViewModel)
                RunAs(viewModel, nmViewModel.OnViewModelWillAppear);
        }

        private static void Disappear(IMvxViewModel viewModel)
        {
            if (viewModel is NMViewModel nmViewModel)
                RunAs(viewModel, nmViewModel.OnViewModelWillDisappear);
        }

        private List<(Screen screen, List<Screen> stack)> PathScreens()
        {
            var path = new List<(Screen, List<Screen>)>();
            var stack = _screens;
            while (stack.Count > 0)
            {
                path.AddRange(stack.Select(s => (s, stack)));
                var top = stack[stack.Count - 1];
                if (top.Tabs == null)
                    break;
                stack = top.Tabs[top.ActiveTab];
            }
            return path;
        }

        private List<Screen> VisibleStack()
        {
            if (_screens.Count == 0)
                return null;
            var stack = _screens;
            while (stack[stack.Count - 1].Tabs != null)
            {
                var top = stack[stack.Count - 1];
                stack = top.Tabs[top.ActiveTab];
            }
            return stack;
        }

        /// <summary>The tab hosts on the way to the visible screen, the app's first.</summary>
        private List<Screen> TabHosts()
        {
            var hosts = new List<Screen>();
            var stack = _screens;
            while (stack.Count > 0 && stack[stack.Count - 1].Tabs != null)
            {
                var host = stack[stack.Count - 1];
                hosts.Add(host);
                stack = host.Tabs[host.ActiveTab];
            }
            return hosts;
        }

        private (Screen screen, List<Screen> stack, Screen host) Find(IMvxViewModel viewModel)
        {
            return Find(viewModel, _screens, null);
        }

        private static (Screen screen, List<Screen> stack, Screen host) Find(IMvxViewModel viewModel, List<Screen> stack, Screen host)
        {
            foreach (var screen in stack)
            {
                if (ReferenceEquals(screen.ViewModel, viewModel))
                    return (screen, stack, host);
                if (screen.Tabs == null)
                    continue;
                foreach (var tab in screen.Tabs)
                {
                    var found = Find(viewModel, tab, screen);
                    if (found.screen != null)
                        return found;
                }
            }
            return default;
        }
    }
}
