/*
 * Declares two callback types, one taking a CEvent and one taking no arguments.
 */
using UnityEngine;

public delegate void DataEventHandlerFunction(CEvent e);
public delegate void EventHandlerFunction();
