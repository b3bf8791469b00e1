/*
 * Declares an empty internal view-model class with an empty constructor.
 */
namespace LanvoRo.ViewModels
{
    internal class addCompany
    {

        public addCompany()
        {

        }
    }
}
