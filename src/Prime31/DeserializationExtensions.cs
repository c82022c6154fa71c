/*
 * Turns an object into a Hashtable by reflecting over its public and non-public instance fields
 * that carry P31DeserializeableFieldAttribute, storing each under the attribute's key. Collection
 * fields become ArrayLists of recursively converted elements, fields with a type set are converted
 * recursively, and the rest are stored as they are.
 */
using System.Collections;
using System.Reflection;


namespace Prime31
{
	public static class DeserializationExtensions
	{
		public static Hashtable toHashtable( this object self )
		{
			var ht = new Hashtable();
			foreach( var field in self.GetType().GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
			{
				foreach( var attr in field.GetCustomAttributes( typeof( P31DeserializeableFieldAttribute ), true ) )
				{
					var fieldAttr = attr as P31DeserializeableFieldAttribute;

					if( fieldAttr.isCollection )
					{
						var collection = field.GetValue( self ) as IEnumerable;
						var list = new ArrayList();

						foreach( var obj in collection )
							list.Add( obj.toHashtable() );

						// If two fields share a key, the one read later overwrites the earlier
						// entry.
						ht[fieldAttr.key] = list;
					}
					else if( fieldAttr.type != null )
					{
						ht[fieldAttr.key] = field.GetValue( self ).toHashtable();
					}
					else
					{
						ht[fieldAttr.key] = field.GetValue( self );
					}
				}
			}

			return ht;
		}
	}
}
