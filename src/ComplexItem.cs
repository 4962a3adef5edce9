/*
 * One labelled block for each top-level entry in the Complexer, with the name on the left and one
 * ComplexJson group per value on the right. A String entry becomes one group holding the entry
 * itself, an Object becomes one group of its child entries, and an Array becomes one group per
 * element list. Selection rises from an input through SubitemAtSelected, which records the group
 * and marks the block selected. The Selected setter then pushes state back down so only that group
 * stays highlighted. Alt-click on an Array label appends a new element, and Alt-click on an array
 * row removes its element.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Complex
{
    public class ComplexItem : UserControl
    {
        public ComplexItem(ComplexEntryItem item, Complexer complexer)
        {
            InitializeComponent();
            // Both references are the Complexer. ComplexJson reads Owner from here to pass it down
            // to its inputs.
            this.Host = this.Owner = complexer;
            this.BackColor = ItemConf.BorderColor;
            this.label1.BackColor = ItemConf.LabelColorDefault;
            this.Dock = DockStyle.Top;
            this.Data = item;
            this.Initialize();
        }

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.Panel panel2;

        private System.ComponentModel.IContainer components = null;

        // In Parent Field
        public Complexer Owner { get; set; }

        public Complexer Host { get; set; }

        private bool selected = false;

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                // Colors change only on a real change, but the group loop below runs on every set.
                // Setting true again therefore re-syncs the highlight after SelectedJson has moved
                // to another group.
                if (selected != value)
                {
                    if (selected = value)
                    {
                        System.Console.WriteLine("ComplexItem>AtSelected>" + this.label1.Text);
                        // Selected String blocks use the stronger active color, while Object and
                        // Array blocks use the lighter focus color.
                        label1.BackColor = Data.Type == ComplexEntryType.String ? ItemConf.LabelColorActive : ItemConf.LabelColorFocus;
                    }
                    else
                    {
                        label1.BackColor = ItemConf.LabelColorDefault;
                    }
                }
                this.Items.ForEach(i =>
                {
                    // A group stays selected only when this block is selected and the group is
                    // SelectedJson. Setting false clears every group.
                    bool v = value && this.SelectedJson == i;
                    if (i.Selected != v)
                    {
                        i.Selected = v;
                    }
                });
                // Raised on every true set, even when the block was already selected, so the
                // Complexer hears each change of group.
                if (value)
                {
                    this.AtSelected?.Invoke(this);
                }
            }
        }

        // In Self Field
        public List<ComplexJson> Items = new List<ComplexJson>();

        public ComplexEntryItem Data { get; set; }

        public ComplexJson SelectedJson { get; set; }

        // Public Event
        public delegate void EventHandler(object sender);

        public event EventHandler AtSelected;

        public event DragEventHandler AtItemDrop;

        public event ItemEventHandler AtDoubleClick;

        // Public Methods
        public void Initialize()
        {
            this.label1.DragEnter += (s, e) =>
            {
                e.Effect = DragDropEffects.Copy;
            };
            this.label1.DragDrop += (s, e) =>
            {
                this.AtItemDrop?.Invoke(this, e);
            };
            this.label1.DoubleClick += (s, e) =>
            {
                this.AtDoubleClick?.Invoke(this);
            };
            this.label1.MouseDown += internal_click;
            this.label1.Text = this.Data.Name;

            switch (Data.Type)
            {
                case ComplexEntryType.String:
                    // The entry itself is wrapped as the only row, so the input edits this entry's
                    // Data directly.
                    Add(new List<ComplexEntryItem>() { Data });
                    break;

                case ComplexEntryType.Object:
                    this.Add(Data.Data as List<ComplexEntryItem>);
                    break;

                case ComplexEntryType.Array:
                    ((List<List<ComplexEntryItem>>)Data.Data).ForEach(x => { this.Add(x); });
                    break;
            }
        }
        
        // Private Methods
        private void internal_click(object sender, EventArgs e)
        {
            // Clicking an unselected label selects the first row of the first group. That
            // selection travels up through ComplexJson and back into this block's Selected setter.
            if (!Selected)
            {
                this.Items[0].Items[0].Selected = true; 
            }
            // The Alt check is separate from the selection above, so an Alt-click on an unselected
            // Array label both selects the block and appends an element.
            if (ModifierKeys == Keys.Alt && this.Data.Type == ComplexEntryType.Array)
            {
                this.Add();
            }
        }

        public void Add(List<ComplexEntryItem> json = null)
        {
            if (Data.Type == ComplexEntryType.Array)
            {
                var array = Data.Data as List<List<ComplexEntryItem>>;
                if (json == null)
                {
                    // New Json
                    json = array[0].Clone();
                    array.Add(json);
                }
                else if(!array.Contains(json))
                {
                    array.Add(json);
                }
            }
            // The block's entry type is passed on so the group and its rows lay out for String,
            // Object or Array.
            var item = new ComplexJson(json, this, this.Data.Type);
            item.AtSelected += SubitemAtSelected;
            item.AtDeleted += SubitemAtDeleted;
            this.panel2.Controls.Add(item);
            this.Items.Add(item);
            // Dock=Top controls at the front of the z-order dock last. Bringing the new group to
            // the front therefore places it below the earlier groups, keeping data order.
            item.BringToFront();
            this.RefreshSize();
        }

        public void Del(ComplexJson complexJson)
        {
            // Only Array blocks with more than one group delete anything. The last element is
            // kept, and String and Object blocks ignore the request.
            if (Data.Type == ComplexEntryType.Array && this.Items.Count > 1)
            {
                bool isSelected = complexJson.Selected;
                var source = (Data.Data as List<List<ComplexEntryItem>>);
                // The data index is taken from Items, which Add and Initialize keep in the same
                // order as the backing list. This must happen before the group is removed from
                // Items.
                source.RemoveAt(this.Items.IndexOf(complexJson));
                complexJson.AtSelected -= SubitemAtSelected;
                complexJson.AtDeleted -= SubitemAtDeleted;
                this.panel2.Controls.Remove(complexJson);
                this.Items.Remove(complexJson);
                complexJson.Dispose();
                // A deleted group that held the selection hands it to the first row of the first
                // remaining group.
                if (isSelected)
                {
                    this.Items[0].Items[0].Selected = true;
                }
                this.RefreshSize();
            }
        }

        public void RefreshSize()
        {
            // The count starts at 1 on top of the group heights. For example, groups of 36 and 53
            // give a block height of 90.
            int height = 1;
            this.Items.ForEach(x =>
            {
                height += x.Height;
            });
            this.Height = height;
        }

        private void SubitemAtDeleted(object sender)
        {
            this.Del(sender as ComplexJson);
        }

        private void SubitemAtSelected(object sender)
        {
            this.SelectedJson = sender as ComplexJson;
            this.Selected = true;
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 99);
            this.panel1.TabIndex = 4;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(80, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(320, 99);
            this.panel2.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AllowDrop = true;
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(2);
            this.label1.Size = new System.Drawing.Size(80, 99);
            this.label1.TabIndex = 4;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ComplexItem
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.Controls.Add(this.panel1);
            this.Name = "ComplexItem";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.Size = new System.Drawing.Size(400, 100);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
