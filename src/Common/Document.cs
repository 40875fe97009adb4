/*
 * Holds an editable text document as an undo history of line snapshots, where the newest entry is
 * the current text and earlier entries are what CtrlZ steps back to. Callers push snapshots
 * through SetLines and read the current text through Lines, and SaveAs writes that text to a file
 * the user picks. Setting IsDirty and saving raise StateChanged, while undo reports the restored
 * snapshot through TextChanged. Event handler fields are excluded from serialization, so a
 * deserialized document starts with no subscribers.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Windows.Forms;


namespace GoldenSharp.Common
{
	[Serializable]
	public class Document
	{
        
        /// <summary>
        /// A new document starts with an empty history and is both dirty and new; the StateChanged
        /// raised by the IsDirty setter here reaches no one, since nothing can have subscribed yet.
        /// </summary>
        public Document()
        {
            Title = "new";
            History = new List<HistoryPositionArgs>();
            References = new References();
            IsDirty = true;
            IsNew = true;
        }

        private bool _isDirty;
        /// <summary>
        /// Every assignment raises StateChanged, even when the value does not change.
        /// </summary>
        public bool IsDirty { 
            get { return _isDirty; } 
            set { 
                _isDirty = value;
                OnStateChanged(EventArgs.Empty);
            } 
        }

        public bool IsNew { get; private set; }
        public string Title { get; set; }

        /// <summary>
        /// Reading can change the document: an empty history first gets a single-line blank
        /// snapshot appended, so the result never comes from an empty list.
        /// </summary>
        public string[] Lines { 
            get {
                if (History.Count == 0)
                    SetLines(" ", 1);
                return History[History.Count - 1].Lines;
            } 
        }

        /// <summary>
        /// Appends a snapshot only; it neither sets IsDirty nor raises TextChanged.
        /// </summary>
        public void SetLines(string[] lines, int selectionStart) {
            History.Add(new HistoryPositionArgs(lines, selectionStart));
        } // void SetLines..
        
        /// <summary>
        /// Splitting keeps empty pieces, so on Windows the text "a\r\nb\r\n" becomes three lines:
        /// "a", "b" and an empty one.
        /// </summary>
        public void SetLines(string lines, int selectionStart)
        {
            SetLines(lines.Split(new[] { Environment.NewLine }, StringSplitOptions.None), selectionStart);
        }

        /// <summary>
        /// The last entry is the current text; the list is public and settable, so outside code can
        /// change it directly.
        /// </summary>
        public List<HistoryPositionArgs> History { get; set; }
        public References References { get; private set; }

        public void CtrlZ() {
            // The first entry is never removed, so undo stops at the oldest version and
            // TextChanged still fires with it. An emptied history is seeded as Lines does.
            if (History.Count > 1)
                History.RemoveAt(History.Count - 1);
            else if (History.Count == 0)
                SetLines(" ", 1);
            OnTextChanged(History[History.Count - 1]);
        } // void CtrlZ..

        /// <summary>
        /// Only the IsDirty assignment raises StateChanged here; IsNew changes without an event.
        /// </summary>
        public void MarkAsSaved()
        {
            IsDirty = false;
            IsNew = false;
        } // void MarkAsSaved..

        public bool SaveAs()
        {
            var sfd = new SaveFileDialog {Filter = Properties.Resources.Document_DialogFilter};
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // The writer is disposed, and so flushed, before the flags change. Calling
                // WriteLine for every entry means the file ends with a newline.
                using (var sw = new StreamWriter(sfd.FileName))
                {
                    foreach (var line in this.Lines)
                        sw.WriteLine(line);
                }

                // The flags are cleared only once the file is written. The IsDirty setter and the
                // call below each raise StateChanged, so a successful save raises it twice.
                IsNew = false;
                IsDirty = false;

                OnStateChanged(EventArgs.Empty);
                return true;
            }
            // A cancelled dialog writes nothing and leaves both flags as they were.
            return false;
        } // bool SaveAs..

        [NonSerialized]
        private EventHandler _stateChanged;
        /// <summary>
        /// Subscribing and unsubscribing avoid locks. Each pass adds or removes the handler on a
        /// snapshot of the field and stores the result only if the field still holds that snapshot,
        /// retrying otherwise, so concurrent changes are not overwritten.
        /// </summary>
        public event EventHandler StateChanged {
            add {
                EventHandler eh;
                EventHandler ehPrev = this._stateChanged;
                do {
                    eh = ehPrev;
                    var ehNew = (EventHandler)System.Delegate.Combine(eh, value);
                    ehPrev = System.Threading.Interlocked.CompareExchange(ref this._stateChanged, ehNew, eh);
                } while (ehPrev != eh);
            }
            remove {
                EventHandler sh;
                var shPrev = this._stateChanged;
                do {
                    sh = shPrev;
                    var shNew = (EventHandler)System.Delegate.Remove(sh, value);
                    shPrev = System.Threading.Interlocked.CompareExchange(ref this._stateChanged, shNew, sh);
                } while (shPrev != sh);
            }
        }


        [NonSerialized]
        private EventHandler<HistoryPositionArgs> _textChanged;
        /// <summary>
        /// Uses the same compare-and-retry pattern as StateChanged.
        /// </summary>
        public event EventHandler<HistoryPositionArgs> TextChanged
        {
            add {
                EventHandler<HistoryPositionArgs> eh;
                EventHandler<HistoryPositionArgs> ehPrev = this._textChanged;
                do {
                    eh = ehPrev;
                    var ehNew = (EventHandler<HistoryPositionArgs>)System.Delegate.Combine(eh, value);
                    ehPrev = System.Threading.Interlocked.CompareExchange(ref this._textChanged, ehNew, eh);
                } while (ehPrev != eh);
            }
            remove {
                EventHandler<HistoryPositionArgs> sh;
                var shPrev = this._textChanged;
                do {
                    sh = shPrev;
                    var shNew = (EventHandler<HistoryPositionArgs>)System.Delegate.Remove(sh, value);
                    shPrev = System.Threading.Interlocked.CompareExchange(ref this._textChanged, shNew, sh);
                } while (shPrev != sh);
            }
        }
        
        /// <summary>
        /// Raises the event with this document as sender and does nothing when there are no
        /// subscribers.
        /// </summary>
        private void OnStateChanged(EventArgs e)
        {
            if (this._stateChanged != null)
                this._stateChanged(this, e);
        }

        private void OnTextChanged(HistoryPositionArgs e)
        {
            if (this._textChanged != null)
                this._textChanged(this, e);
        }

	    /// <summary>
	    /// Empties the undo history; the next read of Lines reseeds it with a blank single-line
	    /// snapshot.
	    /// </summary>
	    internal void Cleanup()
	    {
            History.Clear();
	    }
	}
}
