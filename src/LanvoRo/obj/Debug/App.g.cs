#pragma warning disable 1591

namespace LanvoRo {
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
            
            #line 5 "..\..\App.xaml"
            System.Uri resourceLocater = new System.Uri("/LanvoRo;component/app.xaml", System.UriKind.Relative);
            
            #line default
            #line hidden
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.STAThreadAttribute()]
        public static void Main() {
            LanvoRo.App app = new LanvoRo.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}

#pragma warning restore 1591
