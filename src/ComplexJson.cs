/*
 * A framed group of ComplexInput rows for one list of entries, used by ComplexItem for a single
 * value, an object's fields, or one array element. Initialize creates one input per entry, using
 * its position as Index, and sizes the group to fit the rows. When a row raises AtSelectd, the
 * group records it as SelectedInput and marks itself selected. The Selected setter then selects
 * only that row and raises AtSelected to the block. In Array groups, a row's AtDeleted is relayed
 * as the group's AtDeleted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Complex
{
    public class ComplexJson : UserControl
    {
        public ComplexJson(List<ComplexEntryItem> data, ComplexItem complexitem, ComplexEntryType type = ComplexEntryType.String, int index = 0)
        {
            InitializeComponent();
            this.Data = data;
            this.Host = complexitem;
            // The Complexer is taken from the host block so each input can call into it.
            this.Owner = complexitem.Owner;
            this.Index = index;
            // The private setter touches panel1, so it must run after InitializeComponent. It also
            // runs before Initialize, which overrides the colors it sets.
            this.EntryType = type;
            this.Initialize();
        }

        private System.Windows.Forms.Panel panel1;

        private System.Windows.Forms.Panel panel2;

        private System.ComponentModel.IContainer components = null;

        // In Parent Field
        public Complexer Owner { get; set; }

        public ComplexItem Host { get; set; }

        public int Index { get; set; }

        private bool selected = false;

        private ComplexEntryType entryType = ComplexEntryType.String;
        // In Self Field
        public List<ComplexInput> Items = new List<ComplexInput>();

        public List<ComplexEntryItem> Data { get; set; }

        public ComplexInput SelectedInput { get; set; }

        public ComplexEntryType EntryType
        {
            get
            {
                return entryType;
            }
            private set
            {
                entryType = value;
                switch (entryType)
                {
                    case ComplexEntryType.String:
                    case ComplexEntryType.Object:
                        {
                            // String and Object groups drop all padding. Array groups keep
                            // panel1's designer padding of 1, so panel1's color shows as a 1-pixel
                            // frame around the rows.
                            this.panel1.Padding = this.Padding = new Padding(0);
                            this.panel1.BackColor = SystemColors.Window;
                        }
                        break;

                    case ComplexEntryType.Array:
                        {
                            this.Padding = new Padding(0);
                            this.panel1.BackColor = SystemColors.Highlight;
                        }
                        break;
                }
            }
        }

        // Public Event
        public event EventHandler AtSelected;

        public event EventHandler AtDeleted;

        public void Initialize()
        {
            this.panel1.BackColor = ColorTranslator.FromHtml("#ccc");
            this.panel2.BackColor = Color.Red;
            this.Dock = DockStyle.Top;
            List<Control> controls = new List<Control>();
            // Gives the first row Index 0, with no top gap, and every later row Index 1, 2 and so
            // on, each with a 1-pixel separator.
            int index = 0;
            this.Data.ForEach(x =>
            {
                var input = new ComplexInput(x, this, index, this.EntryType);
                input.AtSelectd += (sender) =>
                {
                    this.SelectedInput = sender as ComplexInput;
                    this.Selected = true;
                };

                // Only array rows relay the Alt-click delete, so rows in String and Object groups
                // cannot remove anything.
                if (EntryType == ComplexEntryType.Array)
                {
                    input.AtDeleted += (sender) =>
                    {
                        this.AtDeleted?.Invoke(this);
                    };
                }
                this.Items.Add(input);
                controls.Add(input);
                index++;
            });
            // Dock=Top controls dock from the end of the collection. Reversing before AddRange
            // makes the first entry the topmost row.
            controls.Reverse();
            this.panel2.Controls.AddRange(controls.ToArray());
            this.RefreshSize();
        }
        
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                if (selected != value)
                {
                    this.selected = value;
                    // Selected groups get a blue frame, and unselected groups get the shared
                    // ItemConf border color.
                    this.panel1.BackColor = value ? ColorTranslator.FromHtml("#0094ff") : ItemConf.BorderColor;
                }
                this.Items.ForEach(i =>
                {
                    // Only SelectedInput stays selected while the group is selected. Setting false
                    // clears every row.
                    bool v = value && i == this.SelectedInput;
                    if (i.Selected != v)
                    {
                        i.Selected = v;
                    }
                });
                if (value)
                {
                    this.AtSelected?.Invoke(this);
                }
            }
        }

        // Public Methods
        public void RefreshSize()
        {
            // The count starts at 2 on top of the row heights. For example, three rows of 16, 17
            // and 17 give a group height of 52.
            int height = 2;
            this.Items.ForEach(x =>
            {
                height += x.Height;
            });
            this.Height = height;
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
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.Fuchsia;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 1);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(400, 48);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.BackColor = System.Drawing.SystemColors.Info;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(1, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(398, 46);
            this.panel2.TabIndex = 0;
            // 
            // ComplexJson
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Name = "ComplexJson";
            this.Padding = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.Size = new System.Drawing.Size(400, 50);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
