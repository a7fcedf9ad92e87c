/*
 * Sets the assembly version and declares an attribute whose constructor discards its string
 * argument.
 */
using System;
using System.Reflection;

[assembly: AssemblyVersion("1.0.0.0")]

namespace App {
	public class AssemblyInfoAttribute : System.Attribute {
		public AssemblyInfoAttribute(string str) { }
	}
}
