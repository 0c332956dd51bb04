namespace OutLookNewAddins {
    using System;
    using System.Linq;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Office = Microsoft.Office.Core;
    using Outlook = Microsoft.Office.Interop.Outlook;

    /// <summary>
    /// This class allow you to easy get access for your 
    /// application level var from everywhere on your project
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Globals {
        
        /// <summary>
        /// Holds the single add-in instance; it is null until the setter runs once, so reads before
        /// that return null.
        /// </summary>
        private static ThisAddIn _ThisAddIn;
        internal static ThisAddIn ThisAddIn {
            get {
                return _ThisAddIn;
            }
            // Write-once: the first non-null assignment sticks and any later assignment throws
            // NotSupportedException.
            set {
                if ((_ThisAddIn == null)) {
                    _ThisAddIn = value;
                }
                else {
                    throw new NotSupportedException();
                }
            }
        }
        
    }
}
