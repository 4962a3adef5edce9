/*
 * A one-line editor row for a single ComplexEntryItem, placed inside a ComplexJson. Construction
 * copies the entry's name and string data into the label and text box, and lays them out by entry
 * type. Typing writes straight back into the entry and notifies the Complexer. Mouse-down selects
 * the row, or raises AtDeleted when Alt is held. Selecting recolors the row, focuses it and raises
 * AtSelectd so the parent group can coordinate selection. Drops and double-clicks go to the owning
 * Complexer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Common.Complex
{
    public class ComplexInput : UserControl
    {
        /// <summary>
        /// Owner is the Complexer reached through the host ComplexJson. The text-changed, drop and
        /// double-click handlers call into it, so it is set before internal_initialize wires them.
        /// </summary>
        public ComplexInput(ComplexEntryItem item, ComplexJson complexjson, int index = 0, ComplexEntryType type = ComplexEntryType.String)
        {
            InitializeComponent();
            this.Host = complexjson;
            this.Owner = complexjson.Owner;
            this.Data = item;
            this.Index = index;
            this.EntryType = type;
            this.internal_initialize();
        }

        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.TextBox input1;

        private System.Windows.Forms.Panel panel1;

        private System.ComponentModel.IContainer components = null;

        // In Parent Field
        public Complexer Owner { get; set; }

        public ComplexJson Host { get; set; }

        public int Index { get; set; }

        public ComplexEntryItem Data { get; set; }

        private bool selected = false;

        // In Self Field
        public string Value
        {
            get
            {
                return input1.Text;
            }
            set
            {
                input1.Text = value;
            }
        }

        public ComplexEntryType EntryType { get; set; }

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
                    // The assignment stores the new value and passes it to internal_toggle. This
                    // runs only on an actual change, so setting true twice raises AtSelectd once.
                    this.internal_toggle(selected = value);
                }
            }
        }

        // Public Event
        public event EventHandler AtSelectd;

        public event EventHandler AtDeleted;

        // Internal Methods
        public void internal_initialize()
        {
            this.Dock = DockStyle.Top;

            // Input
            this.input1.Cursor = Cursors.Arrow;

            // By Type
            this.label1.Text = this.Data.Name;
            // The cast requires the entry's Data to be a string or null. A null value leaves the
            // box empty.
            this.input1.Text = (string)this.Data.Data;
            // Rows after the first are one pixel taller, and their label and panel sit at y=1.
            // This leaves a 1-pixel strip of the row's BackColor as a separator. For example,
            // Index 0 gives height 16 with no gap, and Index 2 gives height 17 with the content at
            // y=1.
            this.Height = this.Index > 0 ? 17 : 16;
            switch (EntryType)
            {
                case ComplexEntryType.String:
                    {
                        // String rows hide the name label and let the editor panel span the whole
                        // width.
                        this.label1.Visible = false;
                        this.panel1.Location = new Point(0, this.Index == 0 ? 0 : 1);
                        this.panel1.Width = this.Width;
                        this.BackColor = InputConf.BorderColorString;
                    }
                    break;

                case ComplexEntryType.Object:
                    {
                        label1.Visible = true;
                        // Object and Array rows give the label the left 60 pixels and start the
                        // panel at x=60. For example, a 400-wide row gets a 340-wide panel.
                        this.label1.Location = new Point(0, this.Index == 0 ? 0 : 1);
                        this.panel1.Location = new Point(60, this.Index == 0 ? 0 : 1);
                        this.panel1.Width = this.Width - 60;
                        this.BackColor = InputConf.BorderColorObject;
                    }
                    break;

                case ComplexEntryType.Array:
                    {
                        this.label1.Visible = true;
                        this.label1.Location = new Point(0, this.Index == 0 ? 0 : 1);
                        this.panel1.Location = new Point(60, this.Index == 0 ? 0 : 1);
                        this.panel1.Width = this.Width - 60;
                        this.BackColor = InputConf.BorderColorArray;
                    }
                    break;
            }

            // All four surfaces share one handler, so a click anywhere in the row selects it.
            this.MouseDown += internal_mousedown;
            this.label1.MouseDown += internal_mousedown;
            this.panel1.MouseDown += internal_mousedown;
            this.input1.MouseDown += internal_mousedown;
            // TextChanged is wired only after the initial text is assigned, so loading does not
            // write back or notify the owner.
            this.input1.TextChanged += internal_textchanged;
            this.input1.DragEnter += (s, e) =>
            {
                e.Effect = DragDropEffects.Copy;
            };
            this.input1.DragDrop += (s, e) =>
            {
                this.Owner.internal_input_drop(this, e);
            };
            this.input1.DoubleClick += (s, e) =>
            {
                this.Owner.internal_input_doubleclick(this);
            };
        }

        // Private Methods
        private void internal_mousedown(object sender, EventArgs e)
        {
            // This is an exact comparison, so only Alt on its own deletes. Alt combined with Shift
            // or Ctrl falls through to selection.
            if (ModifierKeys == Keys.Alt)
            {
                // Only rows of an Array group have a listener. ComplexJson relays it so
                // ComplexItem can remove that whole element.
                this.AtDeleted?.Invoke(this);
            }
            else
            {
                this.Selected = true;
            }
        }

        /// <summary>
        /// Selecting moves focus into the text box so typing goes to this row. AtSelectd is raised
        /// only when the row is selected, which lets ComplexJson record it as SelectedInput.
        /// </summary>
        private void internal_toggle(bool isSelected)
        {
            if (isSelected)
            {
                this.label1.BackColor = InputConf.LabelBackColorActive;
                this.label1.ForeColor = InputConf.LabelForeColorActive;
                this.input1.BackColor = this.panel1.BackColor = InputConf.InputBackColorActive;
                this.input1.Focus();
                this.AtSelectd?.Invoke(this);
            }
            else
            {
                this.label1.BackColor = InputConf.LabelBackColorDefault;
                this.label1.ForeColor = InputConf.LabelForeColorDefault;
                this.input1.BackColor = this.panel1.BackColor = InputConf.InputBackColor;
            }
            // Pumps pending window messages so the new colors paint before the selection chain
            // continues.
            Application.DoEvents();
        }

        // Event Handlers
        private void internal_textchanged(object sender, EventArgs e)
        {
            // Writes the edit into the shared entry, so the list passed to Complexer.Load always
            // holds the current text. It then lets the owner raise AtInputTextChanged.
            this.Data.Data = input1.Text;
            this.Owner.internal_input_changed(this);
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
            this.label1 = new System.Windows.Forms.Label();
            this.input1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.SystemColors.Window;
            this.label1.Location = new System.Drawing.Point(0, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "集合名称";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // input1
            // 
            this.input1.AllowDrop = true;
            this.input1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.input1.BackColor = System.Drawing.SystemColors.Window;
            this.input1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.input1.Location = new System.Drawing.Point(4, 2);
            this.input1.MaxLength = 0;
            this.input1.Name = "input1";
            this.input1.Size = new System.Drawing.Size(332, 14);
            this.input1.TabIndex = 2;
            this.input1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.input1);
            this.panel1.Location = new System.Drawing.Point(60, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(340, 16);
            this.panel1.TabIndex = 3;
            // 
            // ComplexInput
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DeepPink;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Name = "ComplexInput";
            this.Size = new System.Drawing.Size(400, 25);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
