using DS5000Main;

namespace DS5000Configuration
{
    /// <summary>
    /// Text button of the configuration pages: the unit's DS5000Button.
    /// </summary>
    public class DS5000ConfigButton : DS5000Button
    {
    }
}
