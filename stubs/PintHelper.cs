// Stand-in for PintHelper, the helper of the serializer that wrote Progress.cs: the stack of member names being read or written.
using System.Collections.Generic;

public static class PintHelper
{
	static readonly Stack<string> memberNames = new Stack<string>();

	public static void PushMemberName(string name)
	{
		memberNames.Push(name);
	}

	public static void PopMemberName()
	{
		if (memberNames.Count > 0)
			memberNames.Pop();
	}
}
