/*
 * Declares an empty view-model class whose constructor does nothing.
 */
namespace LanvoRo.ViewModels
{
    public class activelog
    {
        public activelog()
        {

        }
    }


}
