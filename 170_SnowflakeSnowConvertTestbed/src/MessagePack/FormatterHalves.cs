// The halves of two checked-in generated formatters that the first commit lacks: the Serialize of
// ProcedureParameterColumnStateFormatter (its Deserialize stands in MessagePackFormatter.g.cs) and the
// Deserialize of PredicateDiagnosticStateFormatter (its Serialize stands in GeneratedMessagePackResolver.KeyUsageToPredicateDiagnostic.cs),
// written in the same positional-array layout as their other halves.
namespace MessagePack
{
    using global::System;
    using global::MessagePack;

    internal partial class GeneratedMessagePackResolver
    {
        internal partial class Snowflake
        {
            internal partial class SnowConvert
            {
                internal partial class Testbed
                {
                    internal partial class State
                    {
                        internal sealed partial class ProcedureParameterColumnStateFormatter
                        {
                            /// <summary>
                            /// Writes a ProcedureParameterColumnState as a three-slot array:
                            /// Column, Type, Precision, in that order. The reading side matches
                            /// fields by position only, so this order must stay the same there.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterColumnState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null record is written as a single nil with no array header,
                                // and the reader's TryReadNil turns it back into null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The count 3 must equal the number of values written below; a
                                // mismatch would make the reader take the next record's data as a
                                // field.
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Type, options);
                                // Precision is a nullable int written through the resolver, so an
                                // absent precision becomes nil rather than 0.
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Precision, options);
                            }
                        }

                        internal sealed partial class PredicateDiagnosticStateFormatter
                        {
                            /// <summary>
                            /// Reads a PredicateDiagnosticState from a positional array: Reason in
                            /// slot 0, Expression in slot 1.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // Checked before the array header because a null record was
                                // written as nil with no header.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the reader depth and throws once the security limit is
                                // passed; the decrement before the return undoes it.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // Both fields start as empty strings, so an array shorter than two
                                // slots leaves the absent ones empty rather than null.
                                var __Reason__ = string.Empty;
                                var __Expression__ = string.Empty;
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Reason__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Expression__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Slots past index 1 are consumed whole and ignored,
                                            // so arrays with extra trailing values still load.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built once after the loop, so each property is set a single time
                                // with its final value.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState { Reason = __Reason__, Expression = __Expression__ };
                                // Pairs with the DepthStep call at the top; without it the depth
                                // seen by reads further up keeps growing.
                                reader.Depth--;
                                return ____result;
                            }
                        }
                    }
                }
            }
        }
    }
}
