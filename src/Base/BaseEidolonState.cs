/*
 * The state of a companion in a building's dispatch list: free, guarding another building, or
 * dispatched to this one.
 */
namespace Base
{
	public enum BaseEidolonState
	{
		normal,
		busy,
		dispatched,
	}
}
