namespace BudgetCompile.Control {
    partial class ProjectSheetControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.EffectsProvider = new BudgetCompile.Control.LocusEffects.LocusEffectsProvider(this.components);
            this.SuspendLayout();
            // 
            // EffectsProvider
            // 
            this.EffectsProvider.FramesPerSecond = 25;
            // 
            // ProjectSheetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProjectSheetControl";
            this.Size = new System.Drawing.Size(305, 236);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ProjectSheetControl_Paint);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProjectSheetControl_MouseClick);
            this.MouseLeave += new System.EventHandler(this.ProjectSheetControl_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ProjectSheetControl_MouseMove);
            this.Resize += new System.EventHandler(this.ProjectSheetControl_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip toolTip1;
        private BudgetCompile.Control.LocusEffects.LocusEffectsProvider EffectsProvider;
    }
}
