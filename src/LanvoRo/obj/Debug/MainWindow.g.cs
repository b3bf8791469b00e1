#pragma warning disable 1591

namespace LanvoRo {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector {
        
        
        #line 17 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Grid backgroundSS;
        
        #line default
        #line hidden
        
        
        #line 24 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border logoBox;
        
        #line default
        #line hidden
        
        
        #line 41 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border menuBar;
        
        #line default
        #line hidden
        
        
        #line 49 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border Menu;
        
        #line default
        #line hidden
        
        
        #line 58 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border activeLogBorder;
        
        #line default
        #line hidden
        
        
        #line 60 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button activeLogg;
        
        #line default
        #line hidden
        
        
        #line 65 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border allLogsBorder;
        
        #line default
        #line hidden
        
        
        #line 67 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button allogFiles;
        
        #line default
        #line hidden
        
        
        #line 72 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border addCompanyBorder;
        
        #line default
        #line hidden
        
        
        #line 74 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button addComp;
        
        #line default
        #line hidden
        
        
        #line 79 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border editCompanyBorder;
        
        #line default
        #line hidden
        
        
        #line 81 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button editComp;
        
        #line default
        #line hidden
        
        
        #line 86 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border settingsBorder;
        
        #line default
        #line hidden
        
        
        #line 88 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button settingss;
        
        #line default
        #line hidden
        
        
        #line 114 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border controllerBar;
        
        #line default
        #line hidden
        
        
        #line 137 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border logLevel;
        
        #line default
        #line hidden
        
        
        #line 170 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border servicControll;
        
        #line default
        #line hidden
        
        
        #line 172 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border StatusButton;
        
        #line default
        #line hidden
        
        
        #line 184 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Image ServiceStatusImage;
        
        #line default
        #line hidden
        
        
        #line 206 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border StatusLabel;
        
        #line default
        #line hidden
        
        
        #line 210 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Label Statuslabel;
        
        #line default
        #line hidden
        
        
        #line 214 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Border Statusknapp;
        
        #line default
        #line hidden
        
        
        #line 216 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.Button StartSserviceBtn;
        
        #line default
        #line hidden
        
        
        #line 236 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.TextBlock StartServiceBtn;
        
        #line default
        #line hidden
        
        
        #line 246 "..\..\MainWindow.xaml"
        internal System.Windows.Controls.ContentControl mainPanel;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/LanvoRo;component/mainwindow.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
            return;
            case 2:
            this.backgroundSS = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.logoBox = ((System.Windows.Controls.Border)(target));
            return;
            case 4:
            this.menuBar = ((System.Windows.Controls.Border)(target));
            return;
            case 5:
            this.Menu = ((System.Windows.Controls.Border)(target));
            return;
            case 6:
            this.activeLogBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 7:
            this.activeLogg = ((System.Windows.Controls.Button)(target));
            
            #line 60 "..\..\MainWindow.xaml"
            this.activeLogg.Click += new System.Windows.RoutedEventHandler(this.activeLogg_Click);
            
            #line default
            #line hidden
            return;
            case 8:
            this.allLogsBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 9:
            this.allogFiles = ((System.Windows.Controls.Button)(target));
            
            #line 67 "..\..\MainWindow.xaml"
            this.allogFiles.Click += new System.Windows.RoutedEventHandler(this.allogFiles_Click);
            
            #line default
            #line hidden
            return;
            case 10:
            this.addCompanyBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 11:
            this.addComp = ((System.Windows.Controls.Button)(target));
            
            #line 74 "..\..\MainWindow.xaml"
            this.addComp.Click += new System.Windows.RoutedEventHandler(this.addComp_Click);
            
            #line default
            #line hidden
            return;
            case 12:
            this.editCompanyBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 13:
            this.editComp = ((System.Windows.Controls.Button)(target));
            
            #line 81 "..\..\MainWindow.xaml"
            this.editComp.Click += new System.Windows.RoutedEventHandler(this.editComp_Click);
            
            #line default
            #line hidden
            return;
            case 14:
            this.settingsBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 15:
            this.settingss = ((System.Windows.Controls.Button)(target));
            
            #line 88 "..\..\MainWindow.xaml"
            this.settingss.Click += new System.Windows.RoutedEventHandler(this.settingss_Click);
            
            #line default
            #line hidden
            return;
            case 16:
            this.controllerBar = ((System.Windows.Controls.Border)(target));
            return;
            case 17:
            this.logLevel = ((System.Windows.Controls.Border)(target));
            return;
            case 18:
            this.servicControll = ((System.Windows.Controls.Border)(target));
            return;
            case 19:
            this.StatusButton = ((System.Windows.Controls.Border)(target));
            return;
            case 20:
            this.ServiceStatusImage = ((System.Windows.Controls.Image)(target));
            return;
            case 21:
            this.StatusLabel = ((System.Windows.Controls.Border)(target));
            return;
            case 22:
            this.Statuslabel = ((System.Windows.Controls.Label)(target));
            return;
            case 23:
            this.Statusknapp = ((System.Windows.Controls.Border)(target));
            return;
            case 24:
            this.StartSserviceBtn = ((System.Windows.Controls.Button)(target));
            
            #line 216 "..\..\MainWindow.xaml"
            this.StartSserviceBtn.Click += new System.Windows.RoutedEventHandler(this.StartServiceBtn_Click);
            
            #line default
            #line hidden
            return;
            case 25:
            this.StartServiceBtn = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 26:
            this.mainPanel = ((System.Windows.Controls.ContentControl)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
