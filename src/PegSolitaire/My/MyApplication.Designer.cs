namespace Solitaire.My {
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    class MyApplication: Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase {
        [System.STAThreadAttribute()]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.Diagnostics.DebuggerHidden()]
        internal static void Main(string[] Args) {
            try {
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase.UseCompatibleTextRendering);
            } finally {
            }
            My.MyProject.Application.Run(Args);
        }
        [System.Diagnostics.DebuggerStepThrough()]
        public MyApplication() : 
                base(Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows) {
            this.IsSingleInstance = false;
            this.EnableVisualStyles = true;
            this.SaveMySettingsOnExit = true;
            this.ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }

        [System.Diagnostics.DebuggerStepThrough()]
        protected override void OnCreateMainForm() {
            this.MainForm = My.MyProject.Forms.SolitaireForm;
        }
    }
}
