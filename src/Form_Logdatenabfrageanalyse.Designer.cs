namespace Seldarel.AlnoNex
{
	partial class Form_Logdatenabfrageanalyse
	{
		private System.ComponentModel.IContainer components = null;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Logdatenabfrageanalyse));
			this.dataGridView_Logdatenanalyse = new System.Windows.Forms.DataGridView();
			this.button_OK = new System.Windows.Forms.Button();
			this.button_print = new System.Windows.Forms.Button();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
			this.Column_Seriennummer = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Bezeichnung = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_sollAuslesedatum = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_istAuslesedatum = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_de1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column_Delta = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Logdatenanalyse)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridView_Logdatenanalyse
			// 
			resources.ApplyResources(this.dataGridView_Logdatenanalyse, "dataGridView_Logdatenanalyse");
			this.dataGridView_Logdatenanalyse.AllowUserToAddRows = false;
			this.dataGridView_Logdatenanalyse.AllowUserToDeleteRows = false;
			this.dataGridView_Logdatenanalyse.AllowUserToResizeColumns = false;
			this.dataGridView_Logdatenanalyse.AllowUserToResizeRows = false;
			this.dataGridView_Logdatenanalyse.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView_Logdatenanalyse.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.Column_Seriennummer,
			this.Column_Bezeichnung,
			this.Column_sollAuslesedatum,
			this.Column_istAuslesedatum,
			this.Column_de1,
			this.Column_Delta});
			this.dataGridView_Logdatenanalyse.MultiSelect = false;
			this.dataGridView_Logdatenanalyse.Name = "dataGridView_Logdatenanalyse";
			this.dataGridView_Logdatenanalyse.ReadOnly = true;
			this.dataGridView_Logdatenanalyse.RowHeadersVisible = false;
			this.dataGridView_Logdatenanalyse.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_Logdatenanalyse_CellDoubleClick);
			// 
			// button_OK
			// 
			resources.ApplyResources(this.button_OK, "button_OK");
			this.button_OK.Name = "button_OK";
			this.button_OK.UseVisualStyleBackColor = true;
			this.button_OK.Click += new System.EventHandler(this.Button_OK_Click);
			// 
			// button_print
			// 
			resources.ApplyResources(this.button_print, "button_print");
			this.button_print.Name = "button_print";
			this.button_print.UseVisualStyleBackColor = true;
			this.button_print.Click += new System.EventHandler(this.Button_print_Click);
			// 
			// printDialog
			// 
			this.printDialog.UseEXDialog = true;
			// 
			// printPreviewDialog
			// 
			resources.ApplyResources(this.printPreviewDialog, "printPreviewDialog");
			this.printPreviewDialog.Name = "printPreviewDialog";
			// 
			// Column_Seriennummer
			// 
			resources.ApplyResources(this.Column_Seriennummer, "Column_Seriennummer");
			this.Column_Seriennummer.Name = "Column_Seriennummer";
			this.Column_Seriennummer.ReadOnly = true;
			// 
			// Column_Bezeichnung
			// 
			resources.ApplyResources(this.Column_Bezeichnung, "Column_Bezeichnung");
			this.Column_Bezeichnung.Name = "Column_Bezeichnung";
			this.Column_Bezeichnung.ReadOnly = true;
			// 
			// Column_sollAuslesedatum
			// 
			resources.ApplyResources(this.Column_sollAuslesedatum, "Column_sollAuslesedatum");
			this.Column_sollAuslesedatum.Name = "Column_sollAuslesedatum";
			this.Column_sollAuslesedatum.ReadOnly = true;
			// 
			// Column_istAuslesedatum
			// 
			resources.ApplyResources(this.Column_istAuslesedatum, "Column_istAuslesedatum");
			this.Column_istAuslesedatum.Name = "Column_istAuslesedatum";
			this.Column_istAuslesedatum.ReadOnly = true;
			// 
			// Column_de1
			// 
			resources.ApplyResources(this.Column_de1, "Column_de1");
			this.Column_de1.Name = "Column_de1";
			this.Column_de1.ReadOnly = true;
			// 
			// Column_Delta
			// 
			resources.ApplyResources(this.Column_Delta, "Column_Delta");
			this.Column_Delta.Name = "Column_Delta";
			this.Column_Delta.ReadOnly = true;
			// 
			// Form_Logdatenabfrageanalyse
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.button_print);
			this.Controls.Add(this.button_OK);
			this.Controls.Add(this.dataGridView_Logdatenanalyse);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "Form_Logdatenabfrageanalyse";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Logdatenabfrageanalyse_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView_Logdatenanalyse)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.DataGridView dataGridView_Logdatenanalyse;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_print;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Seriennummer;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Bezeichnung;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_sollAuslesedatum;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_istAuslesedatum;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_de1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Column_Delta;
	}
}
