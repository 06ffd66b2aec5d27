/*
 * A base form for the application's windows. Its constructor adds a hidden processing image that
 * fills the client area and subscribes to Shown, which brings that image in front of the other
 * controls. On load, the subclass's TranslateControlNames hook runs first, then the radio buttons
 * registered in TabRadioList are laid out left to right, then the title is taken from FormName.
 */
using Galleto.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galleto.Forms.BaseForms
{
    public class GalletoForm : Form
    {
        private PictureBox pictureProcessing;
        private List<RadioButton> tabRadioList;

        public GalletoForm()
        {
            Controls.Add(ProcessingGif);
            Shown += GalletoForm_Shown;
        }

        /// <summary>
        /// Created once, on first access; it starts hidden and, docked to fill, covers the whole
        /// client area when a subclass makes it visible.
        /// </summary>
        protected PictureBox ProcessingGif
        {
            get
            {
                if (pictureProcessing == null)
                {
                    pictureProcessing = new PictureBox();
                    pictureProcessing.Image = Properties.Resources.processing;
                    pictureProcessing.BackColor = Color.FromArgb(44, 62, 80);
                    pictureProcessing.SizeMode = PictureBoxSizeMode.CenterImage;
                    pictureProcessing.Visible = false;
                    pictureProcessing.Dock = System.Windows.Forms.DockStyle.Fill;
                }

                return pictureProcessing;
            }
        }

        public List<RadioButton> TabRadioList
        {
            get
            {
                if (tabRadioList == null)
                {
                    tabRadioList = new List<RadioButton>();
                }

                return tabRadioList;
            }
        }

        /// <summary>
        /// will be shown on the windows title bar
        /// since translation is not possible in the constructor
        /// the windows title is set in onLoad()
        /// </summary>
        public virtual string FormName { get; private set; }

        /// <summary>
        /// TranslateControlNames();
        /// OrderTabRadioButtons();
        /// this.Text = FormName
        /// are called here in this order
        /// 
        /// for translations use in respective sub classes
        /// TranslateControlNames()
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // replace any text on controls
            TranslateControlNames();
            OrderTabRadioButtons();
            this.Text = FormName;
        }

        public virtual void TranslateControlNames()
        { }

        public void OrderTabRadioButtons()
        {
            for (int i = 0; i < TabRadioList.Count - 1; i++)
            {
                // Each button after the first keeps its Y and sits 10 pixels right of the one
                // before it, e.g. X 10 with width 80 puts the next at X 100; a list of zero or one
                // button is left unchanged.
                TabRadioList[i+1].Location = new Point(TabRadioList[i].Location.X + TabRadioList[i].Width + 10, TabRadioList[i+1].Location.Y);
            }
        }

        private void GalletoForm_Shown(object sender, EventArgs e)
        {
            // The constructor already created this field through ProcessingGif; bringing it to the
            // front puts it above controls that subclasses added later.
            pictureProcessing.BringToFront();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalletoForm));
            this.SuspendLayout();
            // 
            // GalletoForm
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GalletoForm";
            this.ResumeLayout(false);
        }
    }
}
