/*
 * Declares the settings view-model class, which has no fields, properties or methods.
 */
namespace LanvoRo.ViewModels
{
    public class settings
    {
    }
}
