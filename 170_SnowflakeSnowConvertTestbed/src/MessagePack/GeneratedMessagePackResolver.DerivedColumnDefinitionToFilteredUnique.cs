/*
 * Converts the testbed's state records to and from MessagePack arrays, with one formatter class
 * per record type. Each Serialize method writes nil for a null record. Otherwise it writes an
 * array header with a fixed element count and then the fields in a fixed order: booleans go
 * straight to the writer, while strings, nullable ints, lists and nested records go through
 * formatters fetched from options.Resolver. Each Deserialize reverses this: nil yields null, and
 * otherwise each array element is assigned by its position, unknown positions are skipped and
 * missing ones keep their defaults. Nested records, above all the self-referencing ExprState,
 * recurse through the resolver, and DepthStep paired with Depth-- bounds that recursion.
 */
using MessagePack;
using System;

#pragma warning disable 649
#pragma warning disable 612, 618
#pragma warning disable SA1129
#pragma warning disable SA1309
#pragma warning disable SA1312
#pragma warning disable SA1403
#pragma warning disable CS1591

namespace MessagePack
{
    using System;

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
                        internal sealed partial class DerivedColumnDefinitionStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnDefinitionState>
                        {
                            /// <summary>
                            /// Rebuilds a DerivedColumnDefinitionState from an eleven-slot
                            /// positional array: 0 Name, 1 Expression, 2 Mode, 3 Table, 4 Type, 5
                            /// Precision, 6 Scale, 7 IsInteger, 8 IsNumber, 9 Inputs, 10
                            /// ValueExpression. Fields are identified only by position, so whatever
                            /// writes this record must use exactly this order. Type names carry
                            /// global:: because the enclosing nested classes named Snowflake,
                            /// SnowConvert, Testbed and State would otherwise capture the lookup of
                            /// the Snowflake namespace.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.DerivedColumnDefinitionState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // TryReadNil consumes the token only when it is nil, so for a real
                                // record the reader is still positioned on the array header
                                // afterwards.
                                if (reader.TryReadNil())
                                {
                                    // Returning before DepthStep means a null record needs no
                                    // depth bookkeeping and no matching decrement.
                                    return null;
                                }

                                // DepthStep increments reader.Depth and throws once it passes the
                                // maximum set in options.Security. This caps how deep nested
                                // records such as ValueExpression and each Inputs element can go.
                                // Every successful path must reach the Depth-- below to balance
                                // it.
                                options.Security.DepthStep(ref reader);
                                // The resolver is read once and reused for every field lookup, so
                                // a custom resolver passed in options changes how the strings,
                                // lists and nested records are decoded.
                                var formatterResolver = options.Resolver;
                                // Only the array form is accepted; a record written as a map or as
                                // any other non-array token makes ReadArrayHeader fail. The count
                                // read here is whatever the writer wrote, so it may be smaller or
                                // larger than eleven.
                                var length = reader.ReadArrayHeader();
                                // Every local starts at its default so that slots absent from a
                                // short array still yield a valid record. For example, with length
                                // 7 only Name through Scale are read, both flags stay false, and
                                // Inputs and ValueExpression stay null.
                                var __Name__ = default(string);
                                var __Expression__ = default(string);
                                var __Mode__ = default(string);
                                var __Table__ = default(string);
                                var __Type__ = default(string);
                                // Precision and Scale are nullable, so a nil slot and a missing
                                // slot both give null, which stays distinct from an explicit 0.
                                var __Precision__ = default(global::System.Nullable<int>);
                                var __Scale__ = default(global::System.Nullable<int>);
                                // Flags default to false, so a record whose array stops before
                                // slot 7 or 8 cannot be told apart from one that wrote false.
                                var __IsInteger__ = default(bool);
                                var __IsNumber__ = default(bool);
                                var __Inputs__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState>);
                                var __ValueExpression__ = default(global::Snowflake.SnowConvert.Testbed.State.ExprState);

                                // One iteration per array element. Each case must consume exactly
                                // one element; otherwise every later position would shift and land
                                // in the wrong field.
                                for (int i = 0; i < length; i++)
                                {
                                    // The switch maps an element's position to its field. A length
                                    // of 0 never enters the loop and produces a record with every
                                    // property at its default.
                                    switch (i)
                                    {
                                        case 0:
                                            // The string formatter accepts nil as well as a
                                            // string, so a null Name written by the other side
                                            // comes back as null.
                                            __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Expression__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Mode__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __Type__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            // The nullable-int formatter turns nil into null and
                                            // an integer token into a value.
                                            __Precision__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __Scale__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            // Booleans are read directly rather than through the
                                            // resolver, so ReadBoolean throws if this slot holds
                                            // nil or any non-boolean token. String slots, by
                                            // contrast, accept nil.
                                            __IsInteger__ = reader.ReadBoolean();
                                            break;
                                        case 8:
                                            __IsNumber__ = reader.ReadBoolean();
                                            break;
                                        case 9:
                                            // Inputs is decoded by the resolver's list formatter,
                                            // with each element a DerivedColumnInputState using
                                            // the six-slot layout that
                                            // DerivedColumnInputStateFormatter handles. Each
                                            // element adds its own depth step on top of this
                                            // record's step.
                                            __Inputs__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState>>().Deserialize(ref reader, options);
                                            break;
                                        case 10:
                                            // ValueExpression is an ExprState tree. Its nested
                                            // Args arrays each add one more depth step, so a deep
                                            // expression can hit the Security limit even when this
                                            // record itself is shallow.
                                            __ValueExpression__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Skip consumes one whole element, including any
                                            // nested arrays or maps, so an array longer than
                                            // eleven is read without error and the extra slots are
                                            // discarded. For length 13, slots 11 and 12 are
                                            // skipped.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The record is built only after the whole array has been
                                // consumed, using an object initializer, so every assigned
                                // property must be settable. A slot that is read but left out of
                                // this initializer is silently lost.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.DerivedColumnDefinitionState
                                {
                                    Name = __Name__,
                                    Expression = __Expression__,
                                    Mode = __Mode__,
                                    Table = __Table__,
                                    Type = __Type__,
                                    Precision = __Precision__,
                                    Scale = __Scale__,
                                    IsInteger = __IsInteger__,
                                    IsNumber = __IsNumber__,
                                    Inputs = __Inputs__,
                                    ValueExpression = __ValueExpression__,
                                };
                                // Undoes the DepthStep above so that sibling records at the same
                                // nesting level do not accumulate depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts DerivedColumnInputState to and from a six-slot array: 0 Column,
                        /// 1 Table, 2 IsInteger, 3 IsNumber, 4 Precision, 5 Scale. The flags come
                        /// before Precision and Scale here, the reverse of
                        /// DerivedColumnDefinitionState, so each type's order must be kept on its
                        /// own.
                        /// </summary>
                        internal sealed class DerivedColumnInputStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState>
                        {
                            /// <summary>
                            /// Writes the record in slot order. For example, Column "A", Table "T",
                            /// IsInteger true, IsNumber true, Precision 10 and Scale null produce
                            /// ["A", "T", true, true, 10, nil].
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null record becomes a single nil token, which Deserialize's
                                // TryReadNil turns back into null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The header count must equal the number of values written after
                                // it. A mismatch would make a reader's loop consume the wrong
                                // number of elements and misframe everything that follows in the
                                // stream.
                                writer.WriteArrayHeader(6);
                                // Column is slot 0 and Table is slot 1; swapping these two writes
                                // without changing Deserialize would silently exchange the values
                                // on a round trip.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                // Flags are written as raw MessagePack booleans, matching the
                                // ReadBoolean calls on the read side.
                                writer.Write(value.IsInteger);
                                writer.Write(value.IsNumber);
                                // A null Precision or Scale is written as nil, which the read side
                                // maps back to null rather than 0.
                                formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.Precision, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Serialize(ref writer, value.Scale, options);
                            }

                            /// <summary>
                            /// Mirrors Serialize slot for slot. The extra tolerance lets it accept
                            /// shorter arrays, whose missing slots get defaults, and longer arrays,
                            /// whose extra slots are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // The depth step is taken only for a non-null record and is
                                // balanced by the Depth-- before return.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // Expected to be 6 when the record was written by Serialize above.
                                // Any other count is still accepted.
                                var length = reader.ReadArrayHeader();
                                // Defaults stand in for any slot the array does not reach: null
                                // strings, false flags and null Precision and Scale.
                                var __Column__ = default(string);
                                var __Table__ = default(string);
                                var __IsInteger__ = default(bool);
                                var __IsNumber__ = default(bool);
                                var __Precision__ = default(global::System.Nullable<int>);
                                var __Scale__ = default(global::System.Nullable<int>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            // ReadBoolean throws if the element is nil or not a
                                            // boolean, so a writer that places a string or a
                                            // number here fails the whole decode.
                                            __IsInteger__ = reader.ReadBoolean();
                                            break;
                                        case 3:
                                            __IsNumber__ = reader.ReadBoolean();
                                            break;
                                        case 4:
                                            // Slot 4 is Precision and slot 5 is Scale, matching
                                            // the order of the two nullable-int writes in
                                            // Serialize.
                                            __Precision__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __Scale__ = formatterResolver.GetFormatterWithVerify<global::System.Nullable<int>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Positions beyond 5 are consumed and dropped, which
                                            // keeps the reader aligned on the next record.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Only these six properties are populated; anything else on the
                                // record keeps whatever its type initialises it to.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.DerivedColumnInputState
                                {
                                    Column = __Column__,
                                    Table = __Table__,
                                    IsInteger = __IsInteger__,
                                    IsNumber = __IsNumber__,
                                    Precision = __Precision__,
                                    Scale = __Scale__,
                                };
                                // Balances the earlier DepthStep.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts DerivedKeyState to and from a four-slot array: 0 Table, 1
                        /// Column, 2 SourceTable, 3 Expression. Expression is a nested ExprState
                        /// array, so decoding it recurses with its own depth step.
                        /// </summary>
                        internal sealed class DerivedKeyStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.DerivedKeyState>
                        {
                            /// <summary>
                            /// Produces [Table, Column, SourceTable, expression-array], with nil
                            /// wherever a string is null.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.DerivedKeyState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Four elements, one per write that follows. Adding a field means
                                // raising this count and appending a new last slot, so that
                                // readers using the current order still decode the first four
                                // correctly.
                                writer.WriteArrayHeader(4);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceTable, options);
                                // A null Expression goes to the resolver's ExprState formatter,
                                // which in ExprStateFormatter below writes nil.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.Expression, options);
                            }

                            /// <summary>
                            /// Reads the four slots back by position. Slots not present stay null,
                            /// and positions beyond 3 are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.DerivedKeyState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // The step taken here is the outer level; the ExprState in slot 3
                                // adds further levels for each Args layer inside it.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Table__ = default(string);
                                var __Column__ = default(string);
                                var __SourceTable__ = default(string);
                                // Expression stays null when the array has fewer than four
                                // elements or when slot 3 is nil.
                                var __Expression__ = default(global::Snowflake.SnowConvert.Testbed.State.ExprState);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __SourceTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            // Decoding an ExprState here can recurse through its
                                            // Args list, so this single call may consume a large
                                            // nested structure.
                                            __Expression__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Skip consumes nested content as a whole, so an
                                            // unexpected extra slot holding an array does not
                                            // desynchronise the reader.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The four values are assigned only after the whole array has been
                                // read.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.DerivedKeyState
                                {
                                    Table = __Table__,
                                    Column = __Column__,
                                    SourceTable = __SourceTable__,
                                    Expression = __Expression__,
                                };
                                // Restores the depth taken by DepthStep for this record.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts ExcelFileLayoutState to and from a nine-slot array: 0 Sheet, 1
                        /// HeaderRow, 2 PackagePath, 3 ConnectionManagerName, 4 IsProjectLevel, 5
                        /// SourcePath, 6 FileName, 7 OverrideKind, 8 OverrideName. Slots 1 and 4
                        /// are booleans and the rest are strings.
                        /// </summary>
                        internal sealed class ExcelFileLayoutStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ExcelFileLayoutState>
                        {
                            /// <summary>
                            /// Writes the nine fields in slot order. For instance, a layout with
                            /// only Sheet set and both flags false becomes [Sheet, false, nil, nil,
                            /// false, nil, nil, nil, nil].
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ExcelFileLayoutState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Nine elements. This count and the order of the writes below must
                                // match Deserialize's case numbers.
                                writer.WriteArrayHeader(9);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Sheet, options);
                                // HeaderRow is written directly as a boolean, so it can never be
                                // nil on the wire.
                                writer.Write(value.HeaderRow);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PackagePath, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ConnectionManagerName, options);
                                // IsProjectLevel also sits between string slots. Moving it would
                                // shift SourcePath, FileName and both Override fields for any
                                // reader.
                                writer.Write(value.IsProjectLevel);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourcePath, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FileName, options);
                                // OverrideKind and OverrideName are the last two slots. A reader
                                // that stops earlier simply leaves them null.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OverrideKind, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OverrideName, options);
                            }

                            /// <summary>
                            /// Reads the nine slots by position, tolerating shorter arrays through
                            /// defaults and longer arrays through Skip.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ExcelFileLayoutState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // Any array length is accepted. Zero gives a record with null
                                // strings and both flags false.
                                var length = reader.ReadArrayHeader();
                                var __Sheet__ = default(string);
                                // Both flags default to false, the same value an array truncated
                                // before slot 1 or 4 produces.
                                var __HeaderRow__ = default(bool);
                                var __PackagePath__ = default(string);
                                var __ConnectionManagerName__ = default(string);
                                var __IsProjectLevel__ = default(bool);
                                var __SourcePath__ = default(string);
                                var __FileName__ = default(string);
                                var __OverrideKind__ = default(string);
                                var __OverrideName__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Sheet__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // Throws if slot 1 holds anything but a boolean, even
                                            // though the neighbouring string slots accept nil.
                                            __HeaderRow__ = reader.ReadBoolean();
                                            break;
                                        case 2:
                                            __PackagePath__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __ConnectionManagerName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            // Slot 4 is the second boolean. The same rule applies:
                                            // a nil here fails the decode.
                                            __IsProjectLevel__ = reader.ReadBoolean();
                                            break;
                                        case 5:
                                            __SourcePath__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __FileName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __OverrideKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 8:
                                            __OverrideName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Extra trailing slots are consumed whole and ignored.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // All nine properties are set from locals that are either read or
                                // defaulted, so none is left uninitialised by this method.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ExcelFileLayoutState
                                {
                                    Sheet = __Sheet__,
                                    HeaderRow = __HeaderRow__,
                                    PackagePath = __PackagePath__,
                                    ConnectionManagerName = __ConnectionManagerName__,
                                    IsProjectLevel = __IsProjectLevel__,
                                    SourcePath = __SourcePath__,
                                    FileName = __FileName__,
                                    OverrideKind = __OverrideKind__,
                                    OverrideName = __OverrideName__,
                                };
                                // Balances this record's DepthStep.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts ExcelTemplateState to and from a three-slot array: 0 Sheet, 1
                        /// Columns as a list of strings, 2 Format.
                        /// </summary>
                        internal sealed class ExcelTemplateStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ExcelTemplateState>
                        {
                            /// <summary>
                            /// Produces [Sheet, [column names...], Format]. For example, two
                            /// columns "A" and "B" with a null Format give [Sheet, ["A", "B"],
                            /// nil].
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ExcelTemplateState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Three elements, matching the three writes below.
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Sheet, options);
                                // The list goes through the resolver's IReadOnlyList<string>
                                // formatter, which writes a nested array of strings or nil for a
                                // null list.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Columns, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Format, options);
                            }

                            /// <summary>
                            /// Reads Sheet, Columns and Format back by position. Missing slots stay
                            /// null.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ExcelTemplateState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Sheet__ = default(string);
                                // Columns stays null, not empty, when slot 1 is absent or nil.
                                // Code using the decoded record must allow for that.
                                var __Columns__ = default(global::System.Collections.Generic.IReadOnlyList<string>);
                                var __Format__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Sheet__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // The list formatter reads the nested array and yields
                                            // an IReadOnlyList<string>. An empty nested array
                                            // gives an empty list rather than null.
                                            __Columns__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Format__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Positions past 2 are skipped so the reader stays
                                            // aligned.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built after the loop from the three locals.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ExcelTemplateState
                                {
                                    Sheet = __Sheet__,
                                    Columns = __Columns__,
                                    Format = __Format__,
                                };
                                // Restores the reader's depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts ExclusionBucket to and from a two-slot array: 0 Operator, 1
                        /// Values as a list of strings.
                        /// </summary>
                        internal sealed class ExclusionBucketFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket>
                        {
                            /// <summary>
                            /// For example, Operator "X" with Values ["a", "b"] is written as ["X",
                            /// ["a", "b"]].
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Two elements. A third field would need this count raised and a
                                // new slot 2 appended.
                                writer.WriteArrayHeader(2);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Operator, options);
                                // Values goes through the resolver's string-list formatter, so a
                                // null list becomes nil and the read side returns null.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Values, options);
                            }

                            /// <summary>
                            /// Reads Operator and Values by position. A one-element array leaves
                            /// Values null.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The length is what the writer declared; Serialize above always
                                // declares 2.
                                var length = reader.ReadArrayHeader();
                                var __Operator__ = default(string);
                                // Values defaults to null and stays null if slot 1 is missing or
                                // nil.
                                var __Values__ = default(global::System.Collections.Generic.IReadOnlyList<string>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Operator__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Values__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Any slot past 1 is skipped whole.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Assembles the bucket from the two locals.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket
                                {
                                    Operator = __Operator__,
                                    Values = __Values__,
                                };
                                // Balances DepthStep for this bucket. When buckets are nested in a
                                // group, each one steps and restores independently.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts ExclusionConstraintGroup to and from a two-slot array: 0
                        /// Column, 1 Buckets, a list of ExclusionBucket records, each itself a
                        /// two-slot array.
                        /// </summary>
                        internal sealed class ExclusionConstraintGroupFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup>
                        {
                            /// <summary>
                            /// A group for column "C" with one bucket is written as ["C", [["X",
                            /// ["a"]]]]: the outer array, then the list, then each bucket's array.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Two elements, matching the two writes that follow.
                                writer.WriteArrayHeader(2);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                // The bucket list is written through the resolver's list
                                // formatter, with each element encoded in the ExclusionBucket
                                // layout.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket>>().Serialize(ref writer, value.Buckets, options);
                            }

                            /// <summary>
                            /// Reads Column and the bucket list by position. Each bucket decode
                            /// adds one nesting level beneath this record's own step.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // This record's step is the outer level for the bucket records
                                // decoded in slot 1.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Column__ = default(string);
                                // Buckets stays null if slot 1 is absent or nil. An empty nested
                                // array gives an empty list.
                                var __Buckets__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // Each list element is decoded as an ExclusionBucket,
                                            // so a malformed bucket anywhere in the list aborts
                                            // the whole group.
                                            __Buckets__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionBucket>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Extra positions are consumed and dropped.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built only after both slots have been consumed.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup
                                {
                                    Column = __Column__,
                                    Buckets = __Buckets__,
                                };
                                // Restores this record's depth after its buckets have restored
                                // theirs.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts ExprState, a recursive expression node, to and from a
                        /// fourteen-slot array: 0 Op, 1 Args, 2 Fn, 3 Column, 4 Literal, 5
                        /// Parameter, 6 TypeName, 7 Table, 8 Boundaries, 9 Raw, 10 Reason, 11 Like,
                        /// 12 Canonical, 13 GroupBy. Args holds child ExprState nodes, so a tree is
                        /// written as nested arrays.
                        /// </summary>
                        internal sealed class ExprStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ExprState>
                        {
                            /// <summary>
                            /// All fourteen slots are always written, with nil for null ones. A
                            /// node with only Op and Column set becomes [Op, nil, nil, Column, nil,
                            /// ...], fourteen elements of which twelve are nil.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ExprState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Fourteen elements. The order below is what Deserialize's case
                                // numbers rely on, so inserting a field anywhere but at the end
                                // would break decoding of existing arrays.
                                writer.WriteArrayHeader(14);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Op, options);
                                // Args recurses: the list formatter writes each child with this
                                // same layout, so output size grows with the size of the tree.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExprState>>().Serialize(ref writer, value.Args, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fn, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Literal, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Parameter, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TypeName, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Boundaries, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Raw, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Reason, options);
                                // Like is a nested LikePatternState written through the resolver,
                                // appearing as a nested array or nil.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.LikePatternState>().Serialize(ref writer, value.Like, options);
                                // Canonical and GroupBy occupy the last two slots, 12 and 13.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Canonical, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.GroupBy, options);
                            }

                            /// <summary>
                            /// Reads an expression node by position. Because Args contains further
                            /// ExprState nodes, this method is re-entered once per child, and each
                            /// entry takes its own depth step.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ExprState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Each tree level adds one depth step, so an expression nested
                                // deeper than the Security limit makes this throw instead of
                                // recursing without bound.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Op__ = default(string);
                                // Args stays null for a leaf, or when slot 1 is absent or nil.
                                var __Args__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExprState>);
                                var __Fn__ = default(string);
                                var __Column__ = default(string);
                                // The local is named __Lit__ but feeds the Literal property from
                                // slot 4.
                                var __Lit__ = default(string);
                                // The local is named __Param__ but feeds the Parameter property
                                // from slot 5.
                                var __Param__ = default(string);
                                var __TypeName__ = default(string);
                                var __Table__ = default(string);
                                var __Boundaries__ = default(global::System.Collections.Generic.IReadOnlyList<string>);
                                var __Raw__ = default(string);
                                var __Reason__ = default(string);
                                var __Like__ = default(global::Snowflake.SnowConvert.Testbed.State.LikePatternState);
                                var __Canonical__ = default(string);
                                var __GroupBy__ = default(global::System.Collections.Generic.IReadOnlyList<string>);

                                // One iteration per element. Args in slot 1 may consume a whole
                                // subtree before the loop moves on to Fn.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Op__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // Recursion point: the list formatter decodes each
                                            // child back through an ExprState formatter.
                                            __Args__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExprState>>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Fn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            // Slot 4 carries the literal as a string, or nil.
                                            __Lit__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __Param__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __TypeName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 8:
                                            __Boundaries__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 9:
                                            __Raw__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 10:
                                            __Reason__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 11:
                                            // Decodes the nested LikePatternState, or null when
                                            // the slot holds nil.
                                            __Like__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.LikePatternState>().Deserialize(ref reader, options);
                                            break;
                                        case 12:
                                            __Canonical__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 13:
                                            __GroupBy__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Positions past 13 are skipped whole, so a longer
                                            // array is accepted without disturbing the fields
                                            // before it.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The node is built after all of its children, so the tree is
                                // assembled from the leaves upward.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ExprState
                                {
                                    // The locals map onto properties one to one, with __Lit__
                                    // feeding Literal and __Param__ feeding Parameter.
                                    Op = __Op__,
                                    Args = __Args__,
                                    Fn = __Fn__,
                                    Column = __Column__,
                                    Literal = __Lit__,
                                    Parameter = __Param__,
                                    TypeName = __TypeName__,
                                    Table = __Table__,
                                    Boundaries = __Boundaries__,
                                    Raw = __Raw__,
                                    Reason = __Reason__,
                                    Like = __Like__,
                                    Canonical = __Canonical__,
                                    GroupBy = __GroupBy__,
                                };
                                // Releases this level's depth step, so siblings in a parent's Args
                                // list each start from the same depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Converts FilteredUniqueState to and from a three-slot array: 0 Columns
                        /// as a list of strings, 1 WhereColumn, 2 WhereValue.
                        /// </summary>
                        internal sealed class FilteredUniqueStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.FilteredUniqueState>
                        {
                            /// <summary>
                            /// For example, Columns ["A", "B"] with WhereColumn "C" and WhereValue
                            /// "1" becomes [["A", "B"], "C", "1"].
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.FilteredUniqueState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Three elements, matching the three writes below.
                                writer.WriteArrayHeader(3);
                                // Unlike the other three-slot records, the list comes first here,
                                // so slot 0 is a nested array, not a string.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Columns, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.WhereColumn, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.WhereValue, options);
                            }

                            /// <summary>
                            /// Reads the three slots by position. Missing ones stay null, and extra
                            /// ones are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.FilteredUniqueState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // Any length is accepted. A one-element array sets only Columns.
                                var length = reader.ReadArrayHeader();
                                // Columns defaults to null and stays null if slot 0 is nil or the
                                // array is empty.
                                var __Columns__ = default(global::System.Collections.Generic.IReadOnlyList<string>);
                                var __WhereColumn__ = default(string);
                                var __WhereValue__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Slot 0 is decoded as a string list; a plain string
                                            // here fails the decode.
                                            __Columns__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __WhereColumn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __WhereValue__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Skips unknown trailing slots whole.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Assembled after the loop from the three locals.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.FilteredUniqueState
                                {
                                    Columns = __Columns__,
                                    WhereColumn = __WhereColumn__,
                                    WhereValue = __WhereValue__,
                                };
                                // Balances DepthStep before the record is handed back.
                                reader.Depth--;
                                // The returned record holds the lists exactly as the resolver's
                                // formatter produced them.
                                return ____result;
                            }
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 168, 219, 414, 612, 618
#pragma warning restore SA1129
#pragma warning restore SA1309
#pragma warning restore SA1312
#pragma warning restore SA1403
#pragma warning restore CS1591
