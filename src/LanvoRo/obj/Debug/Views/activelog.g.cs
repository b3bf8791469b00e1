#pragma warning disable 1591

namespace LanvoRo.Views {
    
    
    /// <summary>
    /// activelog
    /// </summary>
    public partial class activelog : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 63 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border MenuActiveLog;
        
        #line default
        #line hidden
        
        
        #line 87 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border Date;
        
        #line default
        #line hidden
        
        
        #line 93 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border compannbodrder;
        
        #line default
        #line hidden
        
        
        #line 97 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Label datelabel;
        
        #line default
        #line hidden
        
        
        #line 109 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border Dates;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border FilterBorder;
        
        #line default
        #line hidden
        
        
        #line 118 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Label hello;
        
        #line default
        #line hidden
        
        
        #line 134 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border companyLabel;
        
        #line default
        #line hidden
        
        
        #line 136 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border compannborder;
        
        #line default
        #line hidden
        
        
        #line 140 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Label ddlevellabel;
        
        #line default
        #line hidden
        
        
        #line 152 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border CompanyBox;
        
        #line default
        #line hidden
        
        
        #line 156 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.ComboBox CompanyComboBox;
        
        #line default
        #line hidden
        
        
        #line 181 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border LogglevelLabel;
        
        #line default
        #line hidden
        
        
        #line 183 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border LoglevelLabel;
        
        #line default
        #line hidden
        
        
        #line 187 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Label Loglevellabel;
        
        #line default
        #line hidden
        
        
        #line 209 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border LogLevelBox;
        
        #line default
        #line hidden
        
        
        #line 217 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.ComboBox LogLevelComboBox;
        
        #line default
        #line hidden
        
        
        #line 269 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Border FollowNewLogLines;
        
        #line default
        #line hidden
        
        
        #line 272 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.Button FollowLog;
        
        #line default
        #line hidden
        
        
        #line 282 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.TextBlock FollowLogBtnText;
        
        #line default
        #line hidden
        
        
        #line 287 "..\..\..\Views\activelog.xaml"
        internal System.Windows.Controls.DataGrid ActiveLogDataGrid;
        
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
            System.Uri resourceLocater = new System.Uri("/LanvoRo;component/views/activelog.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\Views\activelog.xaml"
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
            
            #line 28 "..\..\..\Views\activelog.xaml"
            ((System.Windows.Data.CollectionViewSource)(target)).Filter += new System.Windows.Data.FilterEventHandler(this.CollectionViewSource_Filter);
            
            #line default
            #line hidden
            return;
            case 2:
            this.MenuActiveLog = ((System.Windows.Controls.Border)(target));
            return;
            case 3:
            this.Date = ((System.Windows.Controls.Border)(target));
            return;
            case 4:
            this.compannbodrder = ((System.Windows.Controls.Border)(target));
            return;
            case 5:
            this.datelabel = ((System.Windows.Controls.Label)(target));
            return;
            case 6:
            this.Dates = ((System.Windows.Controls.Border)(target));
            return;
            case 7:
            this.FilterBorder = ((System.Windows.Controls.Border)(target));
            return;
            case 8:
            this.hello = ((System.Windows.Controls.Label)(target));
            return;
            case 9:
            this.companyLabel = ((System.Windows.Controls.Border)(target));
            return;
            case 10:
            this.compannborder = ((System.Windows.Controls.Border)(target));
            return;
            case 11:
            this.ddlevellabel = ((System.Windows.Controls.Label)(target));
            return;
            case 12:
            this.CompanyBox = ((System.Windows.Controls.Border)(target));
            return;
            case 13:
            this.CompanyComboBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 157 "..\..\..\Views\activelog.xaml"
            this.CompanyComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.LogFilterChanged);
            
            #line default
            #line hidden
            return;
            case 14:
            this.LogglevelLabel = ((System.Windows.Controls.Border)(target));
            return;
            case 15:
            this.LoglevelLabel = ((System.Windows.Controls.Border)(target));
            return;
            case 16:
            this.Loglevellabel = ((System.Windows.Controls.Label)(target));
            return;
            case 17:
            this.LogLevelBox = ((System.Windows.Controls.Border)(target));
            return;
            case 18:
            this.LogLevelComboBox = ((System.Windows.Controls.ComboBox)(target));
            
            #line 218 "..\..\..\Views\activelog.xaml"
            this.LogLevelComboBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.LogFilterChanged);
            
            #line default
            #line hidden
            return;
            case 19:
            this.FollowNewLogLines = ((System.Windows.Controls.Border)(target));
            return;
            case 20:
            this.FollowLog = ((System.Windows.Controls.Button)(target));
            
            #line 274 "..\..\..\Views\activelog.xaml"
            this.FollowLog.Click += new System.Windows.RoutedEventHandler(this.FollowLog_Click);
            
            #line default
            #line hidden
            return;
            case 21:
            this.FollowLogBtnText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 22:
            this.ActiveLogDataGrid = ((System.Windows.Controls.DataGrid)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
