/*
 * Two named pool growth modes: adding an increment, or doubling.
 */
namespace SG
{
	public enum PoolInflationType
	{
		INCREMENT,
		DOUBLE
	}
}
