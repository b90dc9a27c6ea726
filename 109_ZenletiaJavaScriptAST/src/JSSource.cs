/*
 * Represents a JavaScript source file whose root must be a Program compound. Name, language and
 * services come from JSLanguageServices. Editing goes through JSSourceBuilder, and serialization
 * adds nothing beyond the base source data.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST;

/// <summary>
/// Represents a JavaScript source file.
/// </summary>
public class JSSource : AstSource
{
    private const long uniqueKey = 635931956094008992L;

    /// <summary>
    /// Only the serializer's CreateObject calls this before the base class fills in the fields.
    /// </summary>
    private JSSource() { }

    /// <summary>
    /// Initializes a new instance of JSSource class.
    /// </summary>
    /// <param name="name">The JSSource name.</param>
    /// <param name="root">The compound that contains the <see cref="AstSource.Root"/></param>.
    internal JSSource(string name, Compound root)
        : base(name, null, null, root)
    { }

    /// <summary>
    /// Called by JSSourceBuilder.CreateSource to turn a builder into a source.
    /// </summary>
    internal JSSource(JSSourceBuilder builder) : base(builder) { }

    /// <inheritdoc />
    protected override bool IsValidRoot(Compound root) => root.TypeId == JSConstants.Program;

    /// <summary>
    /// The builder wraps this source, so edits start from its current state.
    /// </summary>
    protected override RepositoryItemBuilder CreateBuilder() => new JSSourceBuilder(this);

    /// <inheritdoc />
    public override string Language => JSLanguageServices.Instance.Name;

    /// <inheritdoc />
    public override LanguageServices Services => JSLanguageServices.Instance;

    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : AstSource.Serializer<JSSource>
    {
        protected override JSSource CreateObject(SerializerContext ctx) => new();

        /// <summary>
        /// No JavaScript-specific fields exist, so both hooks leave the base serialization as it
        /// is.
        /// </summary>
        protected override void SerializeSourceImpl(JSSource node, SerializerContext ctx) { }
        protected override void DeserializeSourceImpl(JSSource node, SerializerContext ctx) { }

        public override long Key => uniqueKey;
    }
}
