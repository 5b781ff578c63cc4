/*
 * Exposes one shared CProjectHandler instance through a static readonly field, so every caller
 * uses the same object.
 */
using System;

public static class CAppManager
{
	public static readonly CProjectHandler ProjectHandler = new CProjectHandler();
}
