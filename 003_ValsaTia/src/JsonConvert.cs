using ValsaTia.Model.Js;

namespace ValsaTia
{
    /// <summary>
    /// Holds no state and no members beyond its empty constructor.
    /// </summary>
    public class JsonConvert
    {
        public JsonConvert()
        {
            
        }
    }
}
