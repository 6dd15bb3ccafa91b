using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Maui.Controls;


namespace QuateRen.PelraNex.Mobile.Common.Behaviors
{
    /// <summary>
    /// Formats text field by given mask pattern
    /// </summary>
    public class EntryMaskBehavior : Behavior<Entry>
    {
        #region Dependency Properties
        private string _mask = string.Empty;
        /// <summary>
        /// 'X' marks a slot the user types into; every other mask character is a literal that gets
        /// inserted automatically.
        /// </summary>
        public string Mask
        {
            get => _mask;
            set
            {
                _mask = value;
                // Break positions are recomputed on every set, so the mask can be changed after
                // the behavior is attached.
                SetPositions();
            }
        }
        #endregion

        private string _lastUnmaskedText;

        IDictionary<int, char> _breakPositionsInMask;

        protected override void OnAttachedTo(Entry entry)
        {
            // Text already in the entry is formatted before edits are listened to.
            ApplyMask(entry);
            entry.TextChanged += OnEntryTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            // Unsubscribe first so the text change made by RemoveMask does not put the separators
            // back.
            entry.TextChanged -= OnEntryTextChanged;
            RemoveMask(entry);
            base.OnDetachingFrom(entry);
        }

        private void SetPositions()
        {
            if (string.IsNullOrEmpty(Mask))
            {
                // A null map makes both ApplyMask and RemoveMask return without changes.
                _breakPositionsInMask = null;
                return;
            }

            // Example: mask XXXX-XXXX gives one entry, position 4 with '-'.
            var breakPositionsInMask = new Dictionary<int, char>();
            for(int index = 0; index < Mask.Length; index++)
            {
                if (Mask[index] != 'X') // normal mask chars are skipped
                    breakPositionsInMask.Add(index, Mask[index]);
            }

            _breakPositionsInMask = breakPositionsInMask;
        }

        private void OnEntryTextChanged(object sender, TextChangedEventArgs args)
        {
            ApplyMask(sender as Entry);
        }

        private void ApplyMask(Entry entry)
        {
            var newText = entry.Text;

            if (string.IsNullOrWhiteSpace(newText) || _breakPositionsInMask == null) return; // no text or mask, no worries

            // The last character is dropped; the resulting TextChanged runs this method again on
            // the shorter text.
            if (newText.Length > _mask.Length) // if positions are set, entered text should not be longer than the mask itself
            {
                entry.Text = newText.Remove(newText.Length - 1);
                return;
            }

            // check the breakable position characters. if they are missed, we insert it into the position (if entered next char)
            foreach (var breakPos in _breakPositionsInMask)
            {
                // Each position is checked against text already shifted by earlier inserts, so
                // typing 12345 with mask XXXX-XXXX gives 1234-5.
                if (newText.Length >= breakPos.Key + 1)
                {
                    var breakChar = breakPos.Value.ToString();

                    if (newText.Substring(breakPos.Key, 1) != breakChar) // if they are not the same = inserted!
                    {
                        newText = newText.Insert(breakPos.Key, breakChar);
                    }
                }
            }

            // Assigning only on change stops each TextChanged from raising another one.
            if (entry.Text != newText)
                entry.Text = newText;
        }

        /// <summary>
        /// Characters are dropped by index, so the text must still follow the mask layout; 1234-5
        /// becomes 12345.
        /// </summary>
        private void RemoveMask(Entry entry)
        {
            var newText = entry.Text;

            if (string.IsNullOrWhiteSpace(newText) || _breakPositionsInMask == null || newText == _lastUnmaskedText) return; // no text or mask, no worries

            // Math.Max keeps the capacity non-negative when the text is shorter than the literal
            // count.
            var stringBuilder = new StringBuilder(Math.Max(0, newText.Length - _breakPositionsInMask.Count)); // remove the breakable char count from entered text
            for(int index = 0; index < newText.Length; index++)
            {
                if (!_breakPositionsInMask.ContainsKey(index))
                {
                    stringBuilder.Append(newText[index]);
                }
            }

            _lastUnmaskedText = stringBuilder.ToString();

            if (_lastUnmaskedText != entry.Text)
                entry.Text = _lastUnmaskedText;
        }

    }
}
