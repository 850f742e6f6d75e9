/*
 * Restricts binary reading of a list file to a fixed set of full type names and resolves each
 * allowed name from the core, Windows Forms or drawing assembly.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;


namespace TELLELOR
{
    // Lässt beim Lesen einer .dlb-Datei nur die Typen zu, die ListeBinaerSpeichern hineinschreibt
    // (Einträge und Kategorien); jeder andere Typ bricht das Lesen ab, bevor er angelegt wird.
    class ListenBinder : SerializationBinder
    {
        /// <summary>
        /// These are full type names as the formatter passes them. Nested types use '+', and the
        /// assembly name is never compared.
        /// </summary>
        private static readonly string[] Erlaubt = { "System.Collections.ArrayList",
                                                     "System.Windows.Forms.ListViewItem",
                                                     "System.Windows.Forms.ListViewItem+ListViewSubItem",
                                                     "System.Windows.Forms.ListViewItem+ListViewSubItem+SubItemStyle",
                                                     "System.Drawing.Color",
                                                     "System.Drawing.Font",
                                                     "System.Drawing.FontStyle",
                                                     "System.Drawing.GraphicsUnit" };

        public override Type BindToType(string assemblyName, string typeName)
        {
            if (Array.IndexOf(Erlaubt, typeName) < 0)
            {
                throw new SerializationException("Typ in der TELLELOR-Datei nicht erlaubt: " + typeName);
            }
            // Tries the assembly of ArrayList, then that of ListViewItem, then that of Font.
            // GetType yields null when the type lives in another assembly, so Color and Font
            // resolve only at the third step.
            return typeof(ArrayList).Assembly.GetType(typeName) ?? typeof(ListViewItem).Assembly.GetType(typeName)
                   ?? typeof(Font).Assembly.GetType(typeName);
        }
    }
}
