namespace LanvoRo.Properties {
    /// <summary>
    ///   En stark typad resursklass för att söka efter lokaliserade strängar med mera.
    /// </summary>
    // Den här klassen har genererats automatiskt av StronglyTypedResourceBuilder
    // klass via ett verktyg som t.ex. ResGen eller Visual Studio.
    // För att lägga till eller ta bort en medlem, redigera .ResX-filen och kör sedan ResGen
    // med /str eller skapa om VS-projektet.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returnerar den cachelagrade ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LanvoRo.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter CurrentUICulture-egenskapen för den aktuella tråden för alla
        ///   resurshämtningar med hjälp av den här starkt typade resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad resurs av typen System.Drawing.Icon som liknar den här ikonen:
        ///
        ///   .
        /// </summary>
        internal static System.Drawing.Icon evravan_swoosh {
            get {
                object obj = ResourceManager.GetObject("evravan_swoosh", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
