// Stand-in for Ferr2D's Ferr2D_IPath: a component rebuilt from the Ferr2D_Path on its object.
public interface Ferr2D_IPath
{
	void RecreatePath();
}
