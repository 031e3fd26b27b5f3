#region Using declarations

using UnityEngine;

#endregion Using declarations

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Shows a string in a single line instead of drawing it as a text area.
    /// </summary>
    public class SingleLineAttribute : PropertyAttribute
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tooltip">Tooltip for inspector</param>
        public SingleLineAttribute(string tooltip) { Tooltip = tooltip; }

        /// <summary>
        /// Gets the tooltip for the editor
        /// </summary>
        public string Tooltip { get; private set; }
    }
}
