// Stand-in of NGUI's EventDelegate: a callback kept in a widget's event list.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback callback) { this.callback = callback; }

	public void Execute() { if (callback != null) callback(); }

	public override bool Equals(object other) { return other is EventDelegate && Equals(((EventDelegate)other).callback, callback); }
	public override int GetHashCode() { return callback == null ? 0 : callback.GetHashCode(); }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate d in list.ToArray())
			d.Execute();
	}

	/// <summary>
	/// Appends a new entry even when the list already holds the same callback, whereas NGUI's
	/// EventDelegate.Add returns the existing entry and adds nothing.
	/// </summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}
}
