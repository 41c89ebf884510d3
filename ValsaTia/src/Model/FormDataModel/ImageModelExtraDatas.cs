/*
 * Declares ImageModelExtraDatas, a class with no members and no base type.
 */
namespace ValsaTia.Model.FormDataModel
{
    public class ImageModelExtraDatas
    {
    }
}
