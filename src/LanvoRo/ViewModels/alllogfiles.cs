/*
 * Declares the alllogfiles view-model class, which has no fields, properties or methods.
 */
namespace LanvoRo.ViewModels
{
    public class alllogfiles
    {
    }
}
