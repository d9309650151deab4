using System;
using System.Collections.Concurrent;

namespace NormeTo.Console
{
    /// <summary>
    /// An alert or a text prompt that waits for the user: the next typed line answers it. A prompt first reads its
    /// text, then the button.
    /// </summary>
    public sealed class Dialog
    {
        public Dialog(string kind, string title, string text, string[] buttons, Action<int, string> chosen, bool asksForText = false)
        {
            Kind = kind;
            Title = title;
            Text = text;
            Buttons = buttons;
            Chosen = chosen;
            AsksForText = asksForText;
        }

        public string Kind { get; }
        public string Title { get; }
        public string Text { get; }
        public string[] Buttons { get; }
        public bool AsksForText { get; }
        internal Action<int, string> Chosen { get; }
        internal ConsolePresenter.Owner Owner { get; set; }
        internal UiThread.Batch Batch { get; set; }
        internal string EnteredText { get; set; }

        /// <summary>The button a typed line names (its number or its text; an empty line picks a lone button), or -1.</summary>
        internal int ButtonFor(string line)
        {
            line = line.Trim();
            if (line.Length == 0)
                return Buttons.Length == 1 ? 0 : -1;
            int number;
            if (int.TryParse(line, out number) && number >= 1 && number <= Buttons.Length)
                return number - 1;
            return Array.FindIndex(Buttons, b => string.Equals(b, line, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>The dialogs that wait for the user, oldest first. Any thread may open one.</summary>
    public sealed class Dialogs
    {
        private readonly ConcurrentQueue<Dialog> _open = new ConcurrentQueue<Dialog>();
        private readonly UiThread _ui;

        public Dialogs(UiThread ui)
        {
            _ui = ui;
        }

        public bool AnyOpen => !_open.IsEmpty;

        public void Open(Dialog dialog)
        {
            dialog.Owner = ConsolePresenter.CurrentOwner;
            dialog.Batch = UiThread.Current;
            _open.Enqueue(dialog);
            // wakes the main loop
            _ui.Enqueue(() => { });
        }

        internal bool TryPeek(out Dialog dialog) => _open.TryPeek(out dialog);

        internal void Remove() => _open.TryDequeue(out _);
    }
}
