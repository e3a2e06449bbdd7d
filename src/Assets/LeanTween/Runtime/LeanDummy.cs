/*
 * Declares an empty class with no members or behavior.
 */
namespace DentedPixel{
	public class LeanDummy{
	}
}
