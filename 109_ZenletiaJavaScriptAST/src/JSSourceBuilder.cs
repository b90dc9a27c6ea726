using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Builder of a JavaScript source.
    /// </summary>
    public class JSSourceBuilder : AstSourceBuilder
    {
        internal JSSourceBuilder(JSSource source) : base(source)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="JSSourceBuilder" /> class.
        /// </summary>
        /// <param name="name">The source name.</param>
        /// <param name="encoding">The source text encoding.</param>
        public JSSourceBuilder(string name, Encoding encoding)
            : base (name, encoding ?? Encoding.Default)
        { }

        /// <inheritdoc />
        protected override AstSource CreateSource() =>
            new JSSource(this);
    }

    /// <summary>
    /// Old name of JSSourceBuilder.
    /// </summary>
    [Obsolete("Use JSSourceBuilder class instead.")]
    public class JSSourceInstance : JSSourceBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JSSourceInstance" /> class.
        /// </summary>
        /// <param name="name">The source name.</param>
        /// <param name="encoding">The source text encoding.</param>
        public JSSourceInstance(string name, Encoding encoding)
            : base(name, encoding)
        { }
    }
}
