/*
 * Loads icons from the resources embedded in this assembly. ResourceManager creates its manager on
 * first use and reuses it after that. Normal, Warning and Error each fetch the entry of that name
 * and cast it to Icon. A missing entry gives null, and an entry of another type makes the cast
 * throw InvalidCastException.
 */
using System;
using System.Drawing;
using System.Resources;

namespace PRIDAZO.AlnoRo.Controls.Properties
{
    /// <summary>
    /// The resource icons of the report dialog (Resources.resx, embedded as
    /// PRIDAZO.AlnoRo.Controls.Properties.Resources.resources).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("PRIDAZO.AlnoRo.Controls.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Icon Normal { get { return (Icon)ResourceManager.GetObject("Normal"); } }
        internal static Icon Warning { get { return (Icon)ResourceManager.GetObject("Warning"); } }
        internal static Icon Error { get { return (Icon)ResourceManager.GetObject("Error"); } }
    }
}
