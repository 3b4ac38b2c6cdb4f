namespace EnvironmentManager.Dtap_compare
{
    partial class LegendControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.legendDropDownList = new Telerik.WinControls.UI.RadDropDownList();
            this.labelLegend = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.legendDropDownList)).BeginInit();
            this.SuspendLayout();
            // 
            // legendDropDownList
            // 
            this.legendDropDownList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.legendDropDownList.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.legendDropDownList.Name = "legendDropDownList";
            this.legendDropDownList.Size = new System.Drawing.Size(78, 22);
            // 
            // labelLegend
            // 
            this.labelLegend.BackColor = System.Drawing.SystemColors.Window;
            this.labelLegend.Location = new System.Drawing.Point(2, 2);
            this.labelLegend.Name = "labelLegend";
            this.labelLegend.Size = new System.Drawing.Size(56, 18);
            this.labelLegend.TabIndex = 1;
            this.labelLegend.Text = "Legend";
            this.labelLegend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LegendControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelLegend);
            this.Controls.Add(this.legendDropDownList);
            this.Name = "LegendControl";
            this.Size = new System.Drawing.Size(78, 22);
            ((System.ComponentModel.ISupportInitialize)(this.legendDropDownList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
