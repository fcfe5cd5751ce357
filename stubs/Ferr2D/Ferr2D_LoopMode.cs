// Stand-in for Ferr2D's Ferr2D_LoopMode: how a Ferr2D_Animation behaves when it reaches its end.
public enum Ferr2D_LoopMode
{
	Loop,
	Once
}
