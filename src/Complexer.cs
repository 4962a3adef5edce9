/*
 * The top-level editor. Load builds one ComplexItem per entry of the given list and stacks them in
 * order. The nested ComplexItem, ComplexJson and ComplexInput controls call back into it through
 * the public internal_ methods, which relay their events as the Complexer's own.
 * internal_item_selected keeps only one block selected at a time. Inputs write edits straight into
 * the entries passed to Load, so Data always reflects the current text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Common.Complex
{
    public class Complexer : UserControl
    {
        public Complexer()
        {
            InitializeComponent();
        }

        #region Public Field
        public List<ComplexEntryItem> Data { get; set; }
        public List<ComplexItem> Items = new List<ComplexItem>();
        public ComplexItem SelectedItem { get; set; }
        #endregion

        private System.ComponentModel.IContainer components = null;

        #region Public Method
        /// <summary>
        /// With nothing selected, this first selects the first row of the first block. That
        /// selection sets SelectedItem synchronously through the event chain. A non-zero offset
        /// then moves to the first row of the block that many places away, and out-of-range targets
        /// are ignored. For example, Movement(1) with no selection ends on block 1, while
        /// Movement(-1) on block 0 stays put.
        /// </summary>
        public void Movement(int offset = 0)
        {
            if (SelectedItem == null)
            {
                this.Items[0].Items[0].Items[0].Selected = true;
            }

            if (offset != 0)
            {
                int i = Items.IndexOf(SelectedItem) + offset;
                if (i >= 0 && i < Items.Count)
                {
                    this.Items[i].Items[0].Items[0].Selected = true;
                }
            }
        }
        #endregion

        #region Public Event
        public delegate void EventHandler(object sender, ComplexItem item);

        public event EventHandler AtSelected;

        public event DragEventHandler AtItemDrop;

        public event DragEventHandler AtInputDrop;

        public event ItemEventHandler AtItemDoubleClick;

        public event InputEventHandler AtInputDoubleClick;

        public event InputEventHandler AtInputTextChanged;
        #endregion

        #region Public Load
        public void Load(List<ComplexEntryItem> data)
        {
            // Clear disposes the previous blocks and resets the selection before the new data is
            // built.
            this.Clear();
            this.Data = data;
            this.Data?.ForEach(x =>
            {
                var item = new ComplexItem(x, this);
                item.AtItemDrop += internal_item_drop;
                item.AtSelected += internal_item_selected;
                item.AtDoubleClick += internal_item_doubleclick;
                Items.Add(item);
            });
            // A reversed copy is added so the first entry docks topmost. Items keeps data order
            // for Movement.
            var items = new List<ComplexItem>(Items);
            items.Reverse();
            this.Controls.AddRange(items.ToArray());
        }
        #endregion

        #region Public Complexer[LowEvent]
        public void internal_input_changed(ComplexInput sender)
        {
            AtInputTextChanged?.Invoke(sender);
        }

        public void internal_input_doubleclick(ComplexInput sender)
        {
            AtInputDoubleClick?.Invoke(sender);
        }

        public void internal_item_doubleclick(ComplexItem sender)
        {
            AtItemDoubleClick?.Invoke(sender);
        }

        public void internal_item_selected(object sender)
        {
            this.SelectedItem = sender as ComplexItem;
            // Deselects every other block. The block that was just selected has already set its
            // own state, so it is left alone.
            Items.ForEach(i =>
            {
                if (i != this.SelectedItem && i.Selected)
                {
                    i.Selected = false;
                }
            });
            AtSelected?.Invoke(this, this.SelectedItem);
        }

        public void internal_input_drop(object sender, DragEventArgs e)
        {
            AtInputDrop?.Invoke(sender, e);
        }

        public void internal_item_drop(object sender, DragEventArgs e)
        {
            AtItemDrop?.Invoke(sender, e);
        }
        #endregion
        public void Clear()
        {
            // The blocks are detached before being disposed. SelectedItem is reset so Movement
            // starts again from the first block.
            this.Controls.Clear();
            this.SelectedItem = null;
            Items.ForEach(x => { x.Dispose(); });
            Items.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Complexer
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Name = "Complexer";
            this.Size = new System.Drawing.Size(400, 200);
            this.ResumeLayout(false);
        }
    }
}
