/*
 * Declares a generic delegate that takes one argument of type T and returns nothing.
 */
using UnityEngine;

public delegate void DCAction<T> (T arg);
