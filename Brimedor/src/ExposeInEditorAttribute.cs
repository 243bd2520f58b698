/*
 * Attribute for methods that carries warning and permission flags, a button name and a colour;
 * Loki tags its Trigger methods with it.
 */
using System;
using Brimedor;

[AttributeUsage(AttributeTargets.Method)]
public class ExposeInEditorAttribute : Attribute {
	public bool showWarning;
	public bool allowInEditor = true;
	public bool allowWhilePlaying = true;
	public string buttonNameOverride = string.Empty;
	public ConsoleColor buttonColorOverride = ConsoleColor.White;
};
