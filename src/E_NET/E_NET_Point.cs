/*
 * Plain three-float point, one public field per axis.
 */
namespace E_NET;

public struct E_NET_Point
{
	public float x;

	public float y;

	public float z;

	public E_NET_Point(float xIn, float yIn, float zIn)
	{
		x = xIn;
		y = yIn;
		z = zIn;
	}
}
