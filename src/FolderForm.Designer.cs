namespace FennoLin
{
    partial class FolderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInclude = new System.Windows.Forms.Label();
            this.lstInclude = new System.Windows.Forms.ListBox();
            this.btnAddInclude = new System.Windows.Forms.Button();
            this.btnRemoveInclude = new System.Windows.Forms.Button();
            this.lblExclude = new System.Windows.Forms.Label();
            this.lstExclude = new System.Windows.Forms.ListBox();
            this.btnAddExclude = new System.Windows.Forms.Button();
            this.btnRemoveExclude = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInclude
            // 
            this.lblInclude.AutoSize = true;
            this.lblInclude.Location = new System.Drawing.Point(20, 15);
            this.lblInclude.Name = "lblInclude";
            this.lblInclude.Size = new System.Drawing.Size(160, 20);
            this.lblInclude.TabIndex = 0;
            this.lblInclude.Text = "Folders to back up";
            // 
            // lstInclude
            // 
            this.lstInclude.FormattingEnabled = true;
            this.lstInclude.ItemHeight = 20;
            this.lstInclude.Location = new System.Drawing.Point(20, 40);
            this.lstInclude.Name = "lstInclude";
            this.lstInclude.Size = new System.Drawing.Size(420, 160);
            this.lstInclude.TabIndex = 1;
            // 
            // btnAddInclude
            // 
            this.btnAddInclude.Location = new System.Drawing.Point(450, 40);
            this.btnAddInclude.Name = "btnAddInclude";
            this.btnAddInclude.Size = new System.Drawing.Size(110, 36);
            this.btnAddInclude.TabIndex = 2;
            this.btnAddInclude.Text = "Add";
            this.btnAddInclude.UseVisualStyleBackColor = true;
            this.btnAddInclude.Click += new System.EventHandler(this.btnAddInclude_Click);
            // 
            // btnRemoveInclude
            // 
            this.btnRemoveInclude.Location = new System.Drawing.Point(450, 84);
            this.btnRemoveInclude.Name = "btnRemoveInclude";
            this.btnRemoveInclude.Size = new System.Drawing.Size(110, 36);
            this.btnRemoveInclude.TabIndex = 3;
            this.btnRemoveInclude.Text = "Remove";
            this.btnRemoveInclude.UseVisualStyleBackColor = true;
            this.btnRemoveInclude.Click += new System.EventHandler(this.btnRemoveInclude_Click);
            // 
            // lblExclude
            // 
            this.lblExclude.AutoSize = true;
            this.lblExclude.Location = new System.Drawing.Point(20, 215);
            this.lblExclude.Name = "lblExclude";
            this.lblExclude.Size = new System.Drawing.Size(160, 20);
            this.lblExclude.TabIndex = 4;
            this.lblExclude.Text = "Folders to exclude";
            // 
            // lstExclude
            // 
            this.lstExclude.FormattingEnabled = true;
            this.lstExclude.ItemHeight = 20;
            this.lstExclude.Location = new System.Drawing.Point(20, 240);
            this.lstExclude.Name = "lstExclude";
            this.lstExclude.Size = new System.Drawing.Size(420, 160);
            this.lstExclude.TabIndex = 5;
            // 
            // btnAddExclude
            // 
            this.btnAddExclude.Location = new System.Drawing.Point(450, 240);
            this.btnAddExclude.Name = "btnAddExclude";
            this.btnAddExclude.Size = new System.Drawing.Size(110, 36);
            this.btnAddExclude.TabIndex = 6;
            this.btnAddExclude.Text = "Add";
            this.btnAddExclude.UseVisualStyleBackColor = true;
            this.btnAddExclude.Click += new System.EventHandler(this.btnAddExclude_Click);
            // 
            // btnRemoveExclude
            // 
            this.btnRemoveExclude.Location = new System.Drawing.Point(450, 284);
            this.btnRemoveExclude.Name = "btnRemoveExclude";
            this.btnRemoveExclude.Size = new System.Drawing.Size(110, 36);
            this.btnRemoveExclude.TabIndex = 7;
            this.btnRemoveExclude.Text = "Remove";
            this.btnRemoveExclude.UseVisualStyleBackColor = true;
            this.btnRemoveExclude.Click += new System.EventHandler(this.btnRemoveExclude_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(450, 415);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(110, 40);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // FolderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(580, 470);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnRemoveExclude);
            this.Controls.Add(this.btnAddExclude);
            this.Controls.Add(this.lstExclude);
            this.Controls.Add(this.lblExclude);
            this.Controls.Add(this.btnRemoveInclude);
            this.Controls.Add(this.btnAddInclude);
            this.Controls.Add(this.lstInclude);
            this.Controls.Add(this.lblInclude);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FolderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Backup Folders";
            this.Load += new System.EventHandler(this.FolderForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInclude;
        private System.Windows.Forms.ListBox lstInclude;
        private System.Windows.Forms.Button btnAddInclude;
        private System.Windows.Forms.Button btnRemoveInclude;
        private System.Windows.Forms.Label lblExclude;
        private System.Windows.Forms.ListBox lstExclude;
        private System.Windows.Forms.Button btnAddExclude;
        private System.Windows.Forms.Button btnRemoveExclude;
        private System.Windows.Forms.Button btnSave;
    }
}
