/*
 * Windows Forms test window that, once loaded, fills itself with an azure PictureBox. The box's
 * Paint handler draws a line of blue text, a red diagonal and a row of black outlined rectangles.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples.TestForms
{
    using System.Windows.Forms;
    using System.Drawing;

    public class Rectangle : Form
    {
        PictureBox pictureBox8 = new PictureBox();

        Font fnt = new Font("Arial", 10);

        public Rectangle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The picture box is created at Load rather than in InitializeComponent. Dock Fill sizes
        /// it to the form's client area.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            pictureBox8.Dock = DockStyle.Fill;
            pictureBox8.BackColor = Color.Azure;
            pictureBox8.Paint += new PaintEventHandler(pictureBox8_Paint);
            this.Controls.Add(pictureBox8);
        }

        private void pictureBox8_Paint(object sender, PaintEventArgs e)
        {
            Graphics graphicsObj = e.Graphics;

            graphicsObj.DrawString("This is a diagonal line drawn on the control", fnt, Brushes.Blue, new PointF(30, 30));

            // With Dock Fill the box's Left and Top are 0 and its Right and Bottom equal its size,
            // so the line runs corner to corner.
            graphicsObj.DrawLine(Pens.Red, pictureBox8.Left, pictureBox8.Top, pictureBox8.Right, pictureBox8.Bottom);



            Pen blackPen = new Pen(Color.Black, 3);
            int x = 0;
            int y = 0;
            int length = 100;
            int width = 10;
            int i = 1;
            int n = 5;

            // i runs from 1 to 4, drawing four 100 by 10 rectangles at x 0, 100, 200 and 300 on
            // the top edge, each starting where the previous one ends.
            while (i < n)
            {
                graphicsObj.DrawRectangle(blackPen, x + (length * (i - 1)), y, length, width);
                i = i + 1;
            }



        }
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Sets an 800 by 450 client area and hooks Form1_Load, which builds the picture box.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Rectangle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "Rectangle";
            this.Text = "Form5";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);

        }


    }
}
