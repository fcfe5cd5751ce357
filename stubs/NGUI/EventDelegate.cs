// Stand-in for NGUI's EventDelegate: a callback kept in a list such as UIButton.onClick.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback callback)
	{
		this.callback = callback;
	}

	public void Execute()
	{
		if (callback != null)
			callback();
	}

	/// <summary>Makes callback the list's one delegate.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return;
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Runs every delegate of the list, in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		// A copy, so a callback may change the list while it runs.
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null)
				del.Execute();
		}
	}
}
