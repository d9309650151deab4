/*
 * Drives the app from a text console. A background thread queues input lines, while the main
 * thread reads a line, handles it as a keyword, property assignment or command on the visible view
 * model, and then settles by running the UI thread's queued work until it goes quiet. Open dialogs
 * are answered before any other line is read. The presenter's version tells when a screen change
 * must be reprinted. Property changes of the visible view model are printed as short change lines,
 * compared against the values last shown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Console
{
    /// <summary>
    /// The phone's screen and touch, as text: shows the visible view model, reads typed lines and does what they say.
    /// After a line the loop waits until the work it caused is done (or waits for the user on a new screen), then
    /// shows the screen again. Open alerts and prompts take the next lines.
    /// </summary>
    public sealed class ConsoleLoop
    {
        /// <summary>
        /// Printed by the help keyword; the lines it describes are parsed by Handle, SetProperty
        /// and RunCommand, and by Answer for dialogs.
        /// </summary>
        public const string Help =
@"Typed lines:
  Name = value      sets the property Name (a list item property takes the item's number, e.g. 2 or 1.3)
  1.2.Name = value  sets the property Name of list item 1.2 (or of the object a property shows: Amount.Value = 12.50)
  Name [argument]   runs the command Name (""Command"" may be left out); the argument is text, a number or a list item's number
  back              the phone's back button: runs the screen's CloseCommand if it has one, else closes the screen
                    (on the first screen of a tab it shows the app's first tab)
  tab N             shows tab N of the app; tab N.M shows tab M of the screen that hosts tabs in tab N
                    (the post box: tab 4.1 all documents, tab 4.2 the unread ones)
  bg / fg           the app goes to the background / comes back to the foreground
  qr TEXT           a remittance QR code (e.g. a GiroCode, ""BCD"" lines joined by |) is held to the camera
  photo N=V; …      the open Eldarel capture photographs a transfer slip: its extractions (iban=…; amount=…; recipient=…; purpose=…)
  (empty line)      shows the screen again
  help              this text
  quit              ends the program
An alert or a prompt takes the next line: the number or the text of a button (a prompt first takes its text).";

        /// <summary>
        /// A fresh string instance compared by reference, so a typed "-" line is never mistaken for
        /// the signal that ReadLine was interrupted.
        /// </summary>
        private static readonly string Interrupted = new string('-', 1);

        /// <summary>
        /// Thresholds for Settle: a finished batch counts after 150 ms without UI or thread pool
        /// work, a navigation counts after 500 ms, and the wait gives up after two minutes.
        /// </summary>
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);
        private static readonly TimeSpan QuietAfterNavigation = TimeSpan.FromMilliseconds(500);
        private static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(120);

        private readonly ConsoleStart _start;
        private readonly TextReader _input;
        private readonly bool _echo;
        /// <summary>
        /// Filled by the input thread and drained by the main thread, which keeps running UI work
        /// while no line is there.
        /// </summary>
        private readonly BlockingCollection<string> _lines = new BlockingCollection<string>();
        /// <summary>
        /// Maps list item numbers such as "2" or "1.3" to the objects they show; it is rebuilt on
        /// each render so that typed numbers refer to the current lists.
        /// </summary>
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();
        private readonly object _shownLock = new object();
        /// <summary>
        /// Maps property names to the text last shown for the visible screen; it is null until that
        /// screen is printed, which suppresses change lines. It is accessed under _shownLock
        /// because property changes can be raised on any thread.
        /// </summary>
        private Dictionary<string, string> _shown;
        /// <summary>
        /// Holds the dialog whose text was last printed, so that a dialog answered with an invalid
        /// choice is not printed again in full.
        /// </summary>
        private Dialog _shownDialog;
        /// <summary>
        /// Set before each handled line; keywords and assignments that print their own output clear
        /// it, so the screen is reprinted only if the presenter's version changed.
        /// </summary>
        private bool _showScreen;

        /// <param name="echo">Whether typed lines are written after the prompt (when the input is not a terminal).</param>
        public ConsoleLoop(ConsoleStart start, TextReader input, bool echo)
        {
            _start = start;
            _input = input;
            _echo = echo;
            _start.Presenter.VisibleChanged += OnVisibleChanged;
        }

        private ConsolePresenter Presenter => _start.Presenter;

        /// <summary>Runs until "quit" or the end of the input.</summary>
        public void Run(UiThread.Batch launch)
        {
            // Reading blocks, so it runs on a background thread that does not keep the process
            // alive, and the main thread stays free for UI work.
            var reader = new Thread(ReadInput) { IsBackground = true, Name = "input" };
            reader.Start();

            // The launch batch settles first, so the first screen printed is the one the app lands
            // on.
            Settle(launch);
            ShowScreenUnlessDialog();
            while (true)
            {
                Dialog dialog;
                // The dialog stays in the queue until Answer gets a valid button, so an invalid
                // choice brings the same dialog back on the next turn.
                if (_start.Dialogs.TryPeek(out dialog))
                {
                    if (!Answer(dialog))
                        return;
                    continue;
                }

                var line = ReadLine("> ", true);
                if (line == null)
                    return;
                if (ReferenceEquals(line, Interrupted))
                {
                    // the app changed the screen or opened an alert by itself (e.g. it locked after a while)
                    Settle(_start.Ui.StartBatch());
                    ShowScreenUnlessDialog();
                    continue;
                }
                // The batch and version are taken before handling, so work that the line starts is
                // waited for, and a navigation it causes reprints the screen even when _showScreen
                // was cleared.
                var batch = _start.Ui.StartBatch();
                var version = Presenter.Version;
                _showScreen = true;
                if (!Handle(line.Trim()))
                    return;
                Settle(batch);
                if (_showScreen || Presenter.Version != version)
                    ShowScreenUnlessDialog();
            }
        }

        /// <summary>Runs the UI thread's work until the batch is done (see <see cref="ConsoleLoop"/>).</summary>
        public void Settle(UiThread.Batch batch)
        {
            var version = Presenter.Version;
            var watch = Stopwatch.StartNew();
            var quietSince = TimeSpan.Zero;
            while (true)
            {
                // Any UI work run or thread pool item pending restarts the quiet clock. For
                // example, if the last callback ran at 1.00 s, the wait returns at about 1.15 s
                // once the batch is done, or at about 1.50 s if the screen changed while the batch
                // was still open.
                if (_start.Ui.RunPending(TimeSpan.FromMilliseconds(20)) || ThreadPool.PendingWorkItemCount > 0)
                    quietSince = watch.Elapsed;
                // An open dialog ends the wait at once, because its work cannot go on until an
                // answer is typed.
                if (_start.Dialogs.AnyOpen)
                    return;
                var quiet = watch.Elapsed - quietSince;
                if (batch.IsDone && quiet >= Quiet)
                    return;
                if (Presenter.Version != version && quiet >= QuietAfterNavigation)
                    return;
                // After two minutes a note is printed and the wait returns, so work that never
                // finishes does not hang the console.
                if (watch.Elapsed >= MaxWait)
                {
                    _start.Print("(still working)");
                    return;
                }
            }
        }

        public void ShowScreen()
        {
            var viewModel = Presenter.Visible;
            if (viewModel == null)
            {
                _start.Print("(no screen is shown)");
                return;
            }

            var simpleValues = new Dictionary<string, string>();
            _items.Clear();
            var body = ScreenText.Render(viewModel, _items, simpleValues);

            // the tabs of the app, then those of a screen that hosts tabs in the active one (numbered 4.1, 4.2, ...)
            var tabs = new List<string>();
            // Adds the active tab's one-based number and a dot for each level; with the fourth tab
            // active, the next level prints as 4.1, 4.2, and the active tab of each level carries
            // a star.
            var number = "";
            foreach (var level in Presenter.Tabs())
            {
                tabs.Add(string.Join("  ", level.tabs.Select((t, i) => (i == level.active ? "*" : "") + number + (i + 1) + " " + t.GetType().Name)));
                number += (level.active + 1) + ".";
            }
            var text = "== " + viewModel.GetType().Name + " ==" + Environment.NewLine
                + "  (screens: " + string.Join(" > ", Presenter.Path.Select(vm => vm.GetType().Name)) + ")" + Environment.NewLine
                + (tabs.Count > 0 ? "  (tabs: " + string.Join("; ", tabs) + ")" + Environment.NewLine : "")
                + body.TrimEnd()
                // the hosts show with the screen: their values (badges) and commands (side menu)
                + string.Concat(Presenter.VisibleHosts.Select(h => Environment.NewLine + "  (" + h.GetType().Name + ": "
                    + string.Join(", ", ScreenText.Properties(h).Where(p => ScreenText.IsSimple(p.PropertyType)).Select(p => p.Name + "=" + ScreenText.SimpleValue(h, p.Name)))
                    + "; " + string.Join(", ", ScreenText.Commands(h).Select(c => c.Name)) + ")"));
            _start.Print(text);
            // Published only after printing, so change lines start from what was just shown.
            lock (_shownLock)
                _shown = simpleValues;
        }

        private void ShowScreenUnlessDialog()
        {
            if (!_start.Dialogs.AnyOpen)
                ShowScreen();
        }

        /// <summary>Handles a typed line; false ends the program.</summary>
        private bool Handle(string line)
        {
            if (line.Length == 0)
                return true;

            // A null separator splits at whitespace, into at most two parts: the keyword or name,
            // and the rest as its argument.
            var words = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                case "exit":
                    return false;
                case "help":
                    _start.Print(Help);
                    _showScreen = false;
                    return true;
                case "back":
                    // the phone's back button runs the CloseCommand of a screen that has one
                    if (Presenter.Visible is NormeTo.Core.INMCloseableViewModel closeable)
                        Try("CloseCommand", () => ConsolePresenter.RunAs(Presenter.Visible, () => closeable.CloseCommand.Execute(null)));
                    else if (!Presenter.Back())
                        _start.Print("(this is the first screen)");
                    return true;
                case "bg":
                    // The visible screen is told that it disappears before the app enters the
                    // background, which is the reverse of the order used by fg.
                    Presenter.VisibleWillDisappear();
                    _start.App.AppDidEnterBackground();
                    _start.Print("(the app is in the background; fg brings it back)");
                    _showScreen = false;
                    return true;
                case "fg":
                    _start.App.AppWillEnterForeground();
                    Presenter.VisibleWillAppear();
                    // the phone's platform checks the app lock when the app comes back, as AppLockedViewModel does
                    var appLock = MvvmCross.Platform.Mvx.Resolve<NormeTo.Core.IAppLockService>();
                    // The lock is checked only once setup is complete: a locked app shows the
                    // unlock screen, otherwise it is unlocked and its timer restarts.
                    if (MvvmCross.Platform.Mvx.Resolve<NormeTo.Core.IUserPreferencesService>().IsAppSetupComplete)
                    {
                        if (appLock.IsLocked)
                            Presenter.Show(new MvxViewModelRequest(typeof(NormeTo.Core.AppUnlockViewModel), null, null, null));
                        else
                            appLock.UnlockAndResetAppLockTimer();
                    }
                    return true;
                case "qr":
                    // the camera's scan: the platform hands the code's text to the new-remittance screen
                    MvvmCross.Platform.Mvx.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>().Publish(new NormeTo.Core.RemittanceQrCodeParseMessage(this, words.Length == 2 ? words[1].Replace("|", "\n") : ""));
                    return true;
                case "photo":
                    Platform.EldarelCapture.Photo(_start, words.Length == 2 ? words[1] : "");
                    return true;
                case "tab":
                    int tab;
                    // Each dot-separated number becomes a zero-based index, so "4.2" gives [3, 1];
                    // a part that is not a number becomes int.MinValue and rejects the whole path.
                    var path = words.Length == 2 ? words[1].Split('.').Select(n => int.TryParse(n, out tab) ? tab - 1 : int.MinValue).ToList() : null;
                    if (path != null && !path.Contains(int.MinValue))
                        Presenter.SwitchTab(path);
                    else
                        _start.Print("(tab takes a number, or N.M)");
                    return true;
            }

            var viewModel = Presenter.Visible;
            if (viewModel == null)
            {
                _start.Print("(no screen is shown)");
                return true;
            }

            // the shown list items, as they are now
            _items.Clear();
            // Item numbers and dotted names resolve through _items, which must match the current
            // lists even if they changed since the screen was printed.
            ScreenText.Render(viewModel, _items, new Dictionary<string, string>());

            var equals = line.IndexOf('=');
            // A line is an assignment only if everything before its first '=' is letters, digits,
            // underscores and dots; "Amount.Value = 12.50" sets a value, while "Save a=b" runs
            // Save with the argument "a=b".
            if (equals > 0 && line.Substring(0, equals).Trim().All(c => char.IsLetterOrDigit(c) || c == '_' || c == '.'))
            {
                // the changes are shown as they happen
                _showScreen = false;
                SetProperty(viewModel, line.Substring(0, equals).Trim(), line.Substring(equals + 1));
            }
            else
                RunCommand(viewModel, words[0], words.Length == 2 ? words[1].Trim() : string.Empty);
            return true;
        }

        private void SetProperty(object viewModel, string name, string text)
        {
            // Only the single space after '=' is dropped, so further leading spaces stay part of
            // the value.
            if (text.StartsWith(" "))
                text = text.Substring(1);
            // The last dot splits the owner from the property: in "1.2.Name" the owner is list
            // item "1.2". An owner that is not an item number is looked up as a property of the
            // screen, and the name after the dot is then set on the owner.
            var dot = name.LastIndexOf('.');
            if (dot > 0)
            {
                // a property of a shown list item or of the object a property of the screen shows
                var owner = name.Substring(0, dot);
                object target;
                if (!_items.TryGetValue(owner, out target))
                    target = ScreenText.Named(ScreenText.Properties(viewModel), owner)?.GetValue(viewModel);
                if (target == null)
                    _start.Print("(" + owner + " is not shown)");
                else
                    SetProperty(target, name.Substring(dot + 1), text);
                return;
            }
            var property = ScreenText.Named(ScreenText.Properties(viewModel), name);
            // Only properties with a public setter can be set; read-only or privately set
            // properties are reported instead of changed.
            if (property == null || !property.CanWrite || !property.SetMethod.IsPublic)
            {
                _start.Print("(" + viewModel.GetType().Name + " has no property " + name + " to set)");
                return;
            }

            object value;
            if (!ScreenText.TryConvert(text, property.PropertyType, _items, out value))
            {
                _start.Print("(" + property.Name + " takes " + property.PropertyType.Name + ", not \"" + text + "\")");
                return;
            }

            Try(property.Name, () => ConsolePresenter.RunAs(Presenter.Visible, () => property.SetValue(viewModel, value)));
        }

        private void RunCommand(IMvxViewModel viewModel, string name, string argumentText)
        {
            var property = ScreenText.Named(ScreenText.Commands(viewModel), name);
            // the tab hosts that show with the screen take their commands too; what they open shows over the screen
            var owner = viewModel;
            // The screen's own command wins over a host's; among the hosts, the last one in
            // VisibleHosts that has a command of that name is taken.
            var host = property == null ? Presenter.VisibleHosts.LastOrDefault(h => ScreenText.Named(ScreenText.Commands(h), name) != null) : null;
            if (host != null)
            {
                viewModel = host;
                property = ScreenText.Named(ScreenText.Commands(host), name);
            }
            if (property == null)
            {
                _start.Print("(" + viewModel.GetType().Name + " has no command " + name + "; help shows what can be typed)");
                return;
            }

            ICommand command = null;
            // Reading the command property can throw; the failure is printed and leaves command
            // null, which ends the run here.
            Try(property.Name, () => command = (ICommand)property.GetValue(viewModel));
            if (command == null)
                return;
            // as a phone's empty text field, no argument is an empty text
            object argument = ScreenText.ArgumentType(command) == typeof(string) ? string.Empty : null;
            if (argumentText.Length > 0)
            {
                var argumentType = ScreenText.ArgumentType(command) ?? typeof(object);
                if (!ScreenText.TryConvert(argumentText, argumentType, _items, out argument))
                {
                    _start.Print("(" + property.Name + " takes " + argumentType.Name + ", not \"" + argumentText + "\")");
                    return;
                }
            }

            // CanExecute is checked as a disabled button would be, and the command runs with the
            // screen as owner and the host, if any, as menu.
            if (!command.CanExecute(argument))
            {
                _start.Print("(" + property.Name + " cannot run now)");
                return;
            }
            Try(property.Name, () => ConsolePresenter.RunAs(new ConsolePresenter.Owner { ViewModel = owner, Menu = host }, () => command.Execute(argument)));
        }

        /// <summary>Shows the dialog and takes the user's answer from the next line(s); false at the end of the input.</summary>
        private bool Answer(Dialog dialog)
        {
            // Title, text and buttons are printed once for each dialog; an invalid choice only
            // reprints the buttons.
            if (!ReferenceEquals(dialog, _shownDialog))
            {
                _shownDialog = dialog;
                _start.Print("[" + dialog.Kind + "] " + dialog.Title + (string.IsNullOrEmpty(dialog.Text) ? "" : Environment.NewLine + "  " + dialog.Text.Replace("\n", Environment.NewLine + "  ")));
                // A prompt takes its text once, before any button is chosen; since EnteredText
                // stays set, a later invalid choice does not ask for the text again.
                if (dialog.AsksForText && dialog.EnteredText == null)
                {
                    var text = ReadLine("text> ");
                    if (text == null)
                        return false;
                    dialog.EnteredText = text;
                }
                _start.Print("  " + string.Join("  ", dialog.Buttons.Select((b, i) => (i + 1) + ") " + b)));
            }

            var line = ReadLine("choose> ");
            if (line == null || line.Trim() == "quit")
                return false;
            // A negative index means that the line matched no button, and the dialog stays open.
            var button = dialog.ButtonFor(line);
            if (button < 0)
            {
                _start.Print("(type the number of a button: " + string.Join("  ", dialog.Buttons.Select((b, i) => (i + 1) + ") " + b)) + ")");
                return true;
            }

            // The dialog leaves the queue before its handler runs, so any dialog the handler opens
            // becomes the next one peeked.
            _start.Dialogs.Remove();
            // the work that waited for the answer goes on in its batch: it is waited for as after a command
            var batch = dialog.Batch != null ? _start.Ui.ContinueBatch(dialog.Batch) : _start.Ui.StartBatch();
            Try(dialog.Buttons[button], () => ConsolePresenter.RunAs(dialog.Owner, () => dialog.Chosen(button, dialog.EnteredText)));
            Settle(batch);
            ShowScreenUnlessDialog();
            return true;
        }

        private void Try(string what, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Reflection wraps exceptions from getters and setters in
                // TargetInvocationException, so the inner exception is printed because it names
                // the real error.
                var error = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                _start.Print("(" + what + " failed: " + error.GetType().Name + ": " + error.Message + ")");
            }
        }

        /// <summary>
        /// The next typed line (null at the end of the input); the UI thread's work goes on meanwhile. When
        /// <paramref name="watchScreen"/> is set, a new screen or alert ends the wait with <see cref="Interrupted"/>.
        /// </summary>
        private string ReadLine(string prompt, bool watchScreen = false)
        {
            _start.PrintInline(prompt);
            var version = Presenter.Version;
            while (true)
            {
                // Only the main prompt is interrupted by a new screen or dialog; the prompts
                // inside a dialog keep waiting for typed text.
                if (watchScreen && (_start.Dialogs.AnyOpen || Presenter.Version != version))
                {
                    _start.Print(string.Empty);
                    return Interrupted;
                }
                string line;
                if (_lines.TryTake(out line))
                {
                    if (_echo)
                        _start.Print(line);
                    return line;
                }
                // IsCompleted becomes true only once adding has ended and the queue is empty, so
                // every queued line is read before the end of input is reported.
                if (_lines.IsCompleted)
                {
                    _start.Print(string.Empty);
                    return null;
                }
                // The UI thread's queued work runs between checks, so the app keeps working while
                // the user types.
                _start.Ui.RunPending(TimeSpan.FromMilliseconds(50));
            }
        }

        private void ReadInput()
        {
            string line;
            while ((line = _input.ReadLine()) != null)
                _lines.Add(line);
            // Marks the end of input, which ReadLine reports as null and which ends Run.
            _lines.CompleteAdding();
        }

        /// <summary>The visible screen changes: its property changes are shown once it has been shown.</summary>
        private void OnVisibleChanged(IMvxViewModel before, IMvxViewModel now)
        {
            // The change handler moves from the old screen to the new one, and _shown is reset so
            // that changes made before the new screen is printed are not reported.
            if (before is INotifyPropertyChanged old)
                old.PropertyChanged -= OnPropertyChanged;
            if (now is INotifyPropertyChanged shown)
                shown.PropertyChanged += OnPropertyChanged;
            lock (_shownLock)
                _shown = null;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes of the visible screen with a named property are reported; an empty or
            // null name, meaning that all properties changed, is ignored.
            if (!ReferenceEquals(sender, Presenter.Visible) || string.IsNullOrEmpty(e.PropertyName))
                return;
            var text = ScreenText.SimpleValue(sender, e.PropertyName);
            if (text == null)
                return;
            lock (_shownLock)
            {
                string before;
                // A line is printed only after the screen has been shown and only when the text
                // differs from what was last shown; if Amount was shown as 12.50 and a change
                // reports 12.50 again, nothing is printed.
                if (_shown == null || (_shown.TryGetValue(e.PropertyName, out before) && before == text))
                    return;
                _shown[e.PropertyName] = text;
            }
            _start.Print("  ~ " + e.PropertyName + ": " + text);
        }
    }
}
