/*
 * Defines a scope identity (id, name and kind) and a decoration that lists the scopes an entry
 * contributes to. Each has a nested serializer exported through MEF and identified by a fixed Key.
 * AssessmentScope writes and reads its three strings in the same fixed order. The decoration
 * writes its scope list as one object and rebuilds itself from that object when it is created.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.Assessment.AssessmentMode.Model
{
	/// <summary>
	/// A single scope identity: the projectbase currently being assessed,
	/// an AssemblyModuleGroup, or the Total aggregation bucket.
	/// </summary>
	public class AssessmentScope
	{
		public const long AssessmentScopeDefKey = 637357612341331741L;

		/// <summary>Scope key.</summary>
		public string Id { get; set; }

		/// <summary>Human-readable name for report rendering.</summary>
		public string Name { get; set; }

		/// <summary>Kind of the scope.</summary>
		public string Kind { get; set; }


		/// <summary>
		/// Exported as an ISerializerDelegate. The Key value identifies this serializer and must
		/// stay stable for data already written.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : SerializerDelegate<AssessmentScope>
		{
			public override long Key
			{
				get
				{
					return 631234629101386394L;
				}
			}

			protected override void Serialize(AssessmentScope node, SerializerContext ctx)
			{
				// The write order (Id, Kind, Name) has to match the read order in Deserialize, or
				// the fields are read into the wrong properties.
				ctx.Writer.Write(node.Id);
				ctx.Writer.Write(node.Kind);
				ctx.Writer.Write(node.Name);
			}

			protected override void Deserialize(AssessmentScope node, SerializerContext ctx)
			{
				node.Id = ctx.Reader.ReadString();
				node.Kind = ctx.Reader.ReadString();
				node.Name = ctx.Reader.ReadString();
			}

			protected override AssessmentScope CreateObject(SerializerContext ctx)
			{
				return new AssessmentScope();
			}
		}
	}

	/// <summary>
	/// Records every scope an entry currently contributes to.
	/// </summary>
	public class AssessmentScopesDecoration
	{
		public const long DecorationKey = 636694123420039425L;
		/// <summary>
		/// This private key is the one the decoration's serializer returns; DecorationKey is a
		/// separate public constant.
		/// </summary>
		private const long UniqueKey = 636123406845924510L;

		public AssessmentScopesDecoration(List<AssessmentScope> scopes)
		{
			Scopes = scopes;
		}

		public List<AssessmentScope> Scopes { get; set; }


		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : SerializerDelegate<AssessmentScopesDecoration>
		{
			public override long Key
			{
				get
				{
					return AssessmentScopesDecoration.UniqueKey;
				}
			}

			protected override void Serialize(AssessmentScopesDecoration node, SerializerContext ctx)
			{
				// The whole list is written as a single object through the context, and its
				// element scopes go through the scope serializer.
				ctx.Write<List<AssessmentScope>>(node.Scopes);
			}

			protected override AssessmentScopesDecoration CreateObject(SerializerContext ctx)
			{
				// The decoration is rebuilt in CreateObject by reading the list back and casting
				// it, so no separate Deserialize step is needed.
				return new AssessmentScopesDecoration(
					(List<AssessmentScope>)ctx.Read());
			}
		}
	}
}
