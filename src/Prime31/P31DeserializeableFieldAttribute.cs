/*
 * Marks a field for toHashtable, giving its Hashtable key, whether it is a collection, and
 * optionally a nested type to convert recursively.
 */
using System;


namespace Prime31
{
	[AttributeUsage( AttributeTargets.Field )]
	public class P31DeserializeableFieldAttribute : Attribute
	{
		public readonly string key;
		public readonly bool isCollection;
		public Type type;

		public P31DeserializeableFieldAttribute( string key, bool isCollection = false )
		{
			this.key = key;
			this.isCollection = isCollection;
		}
	}
}
