// The formatters the resolver names for these states: written in the shape the MessagePack source generator
// emits (positional arrays keyed by [Key] order), which does not run in this build (see the project file).
#pragma warning disable CS8618
#pragma warning disable CS8601
#pragma warning disable CS0105
using global::Snowflake.SnowConvert.Testbed.State;
using global::MessagePack;

namespace MessagePack
{
	using System;
	using global::MessagePack;

	internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
	{
		internal partial class Snowflake
		{
			internal partial class SnowConvert
			{
				internal partial class Testbed
				{
					internal partial class State
					{
                        /// <summary>
                        /// Turns a PredicateFillState into an 11-element MessagePack array and
                        /// back. Each property has a fixed position, so Serialize and Deserialize
                        /// must list the same properties in the same order. Reordering, inserting
                        /// or removing a property in one method without doing the same in the other
                        /// shifts every later value into the wrong property. Positions are 0
                        /// FillId, 1 BranchId, 2 Table, 3 Column, 4 Value, 5 Parameters, 6
                        /// NonCoverableReason, 7 Verified, 8 Predicate, 9 Operator, 10
                        /// OperandValues.
                        /// </summary>
                        internal sealed class PredicateFillStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.PredicateFillState>
                        {
                            /// <summary>
                            /// Writes one array header and then exactly one element per property,
                            /// in position order. Strings and lists go through the resolver's
                            /// formatters, and the bool is written directly. The count in the
                            /// header must equal the number of values written after it, or a reader
                            /// will take the following data as part of this object.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.PredicateFillState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null state is written as a single nil in place of the array,
                                // and Deserialize turns that nil back into null. Nothing else is
                                // written, so no formatter is looked up for a null value.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver comes from the options passed by the caller, so
                                // every nested string, list and state value is encoded by whatever
                                // formatters that resolver supplies. GetFormatterWithVerify throws
                                // if the resolver has no formatter for the requested type.
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // 11 is the number of Serialize calls that follow (positions 0
                                // through 10). Adding a property means raising this count, adding
                                // the write at the matching position and adding a matching case in
                                // Deserialize.
                                writer.WriteArrayHeader(11);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FillId, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.BranchId, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Value, options);
                                // Position 5 holds the whole Parameters list as one element. The
                                // list formatter from the resolver writes it as a nested array, or
                                // as nil when the list is null, and hands each
                                // ParameterBindingState to the formatter the resolver returns for
                                // that type.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ParameterBindingState>>().Serialize(ref writer, value.Parameters, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NonCoverableReason, options);
                                // Verified is a non-nullable bool, so it is written directly as a
                                // MessagePack true or false without a resolver lookup. Deserialize
                                // must read it back with ReadBoolean at position 7.
                                writer.Write(value.Verified);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Predicate, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Operator, options);
                                // OperandValues is the last element (position 10). A null list is
                                // written as nil by the list formatter, and an empty list as an
                                // empty array, so the two stay distinct after a round trip.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.OperandValues, options);
                            }

                            /// <summary>
                            /// Reads the array written by Serialize, one element at a time, into
                            /// locals keyed by position, then builds the state in a single object
                            /// initializer. Shorter arrays leave the missing trailing properties at
                            /// their defaults, and longer arrays have their extra elements skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.PredicateFillState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil in place of the array means a null state was written.
                                // TryReadNil consumes the nil only when it is there, so the array
                                // header read below sees the reader at the array when the value is
                                // not null.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the reader's nesting depth and makes the library's
                                // security settings throw once the maximum depth is exceeded. This
                                // bounds recursion through nested lists and states. The matching
                                // decrement comes only after the whole array has been read, so
                                // nested reads inside the loop are counted one level deeper.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // size is the element count found in the data, which can differ
                                // from the 11 that Serialize writes. Data from a writer with fewer
                                // or more positions is still accepted: for example, size 8 fills
                                // FillId through Verified and leaves Predicate, Operator and
                                // OperandValues null.
                                int size = reader.ReadArrayHeader();
                                // Every property starts at its type's default (null for strings
                                // and lists, false for the bool). Whatever value a position absent
                                // from the data would have carried ends up as that default on the
                                // built object.
                                string __FillId__ = default;
                                string __BranchId__ = default;
                                string __Table__ = default;
                                string __Column__ = default;
                                string __Value__ = default;
                                global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ParameterBindingState> __Parameters__ = default;
                                string __NonCoverableReason__ = default;
                                bool __Verified__ = default;
                                string __Predicate__ = default;
                                string __Operator__ = default;
                                global::System.Collections.Generic.IReadOnlyList<string> __OperandValues__ = default;
                                // Reads exactly size elements, so the reader ends just past this
                                // array whatever its length. The loop index is the element's
                                // position, which is what ties each element to its property.
                                for (int i = 0; i < size; i++)
                                {
                                    // Each case must consume exactly one element, because the next
                                    // iteration assumes the reader sits at the start of the next
                                    // position. A case that read too little or too much would
                                    // misalign every later property.
                                    switch (i)
                                    {
                                        case 0:
                                            __FillId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            __BranchId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 3:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            __Value__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 5:
                                            // Reads the nested Parameters array, or null if nil
                                            // was written, through the list formatter from the
                                            // resolver. That formatter reads each element with the
                                            // resolver's ParameterBindingState formatter.
                                            __Parameters__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ParameterBindingState>>().Deserialize(ref reader, options);
                                            continue;
                                        case 6:
                                            __NonCoverableReason__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 7:
                                            // ReadBoolean expects a MessagePack true or false at
                                            // position 7 and fails on any other element type,
                                            // including nil. A payload with nil here cannot be
                                            // read into this non-nullable property.
                                            __Verified__ = reader.ReadBoolean();
                                            continue;
                                        case 8:
                                            __Predicate__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 9:
                                            __Operator__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 10:
                                            __OperandValues__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            continue;
                                        // Any position beyond 10 is unknown to this type. Skip
                                        // consumes that one element, including any nested arrays
                                        // or maps inside it, so the loop stays aligned. For
                                        // example, a 13-element array has positions 11 and 12
                                        // skipped.
                                        default:
                                            reader.Skip();
                                            // break only leaves the switch, so the for loop still
                                            // moves on to the next position. Every known case uses
                                            // continue instead, and both lead to the same next
                                            // iteration.
                                            break;
                                    }
                                }

                                // The object is built only after the whole array has been read, so
                                // a failure part way through leaves no half-filled state. The
                                // object initializer needs each property to be settable from here.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.PredicateFillState
                                {
                                    FillId = __FillId__,
                                    BranchId = __BranchId__,
                                    Table = __Table__,
                                    Column = __Column__,
                                    Value = __Value__,
                                    Parameters = __Parameters__,
                                    NonCoverableReason = __NonCoverableReason__,
                                    Verified = __Verified__,
                                    Predicate = __Predicate__,
                                    Operator = __Operator__,
                                    OperandValues = __OperandValues__,
                                };
                                // Undoes the DepthStep above once this object and everything
                                // nested in it has been read. Sibling values read after this one
                                // then start at the same depth this call started at. The decrement
                                // is skipped if a read in the loop throws.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Turns a ProcedureAssignmentState into a 6-element array of strings and
                        /// back. Positions are 0 Table, 1 Column, 2 Value, 3 ValueKind, 4
                        /// SourceTable, 5 SourceColumn, and Serialize and Deserialize must keep
                        /// that same order.
                        /// </summary>
                        internal sealed class ProcedureAssignmentStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentState>
                        {
                            /// <summary>
                            /// Every one of the six properties is a string, so each position is one
                            /// string or nil element from the resolver's string formatter. A null
                            /// property round-trips as null and an empty string as an empty string.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null assignment is written as nil instead of an array, and
                                // Deserialize reads that nil back as null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // 6 matches the six writes that follow. The header count and the
                                // number of writes must change together.
                                writer.WriteArrayHeader(6);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Value, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ValueKind, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceTable, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceColumn, options);
                            }

                            /// <summary>
                            /// Reads the 6-position array back into the same properties. Fewer
                            /// elements leave the later strings null. For example, a 3-element
                            /// array sets Table, Column and Value only. Elements beyond position 5
                            /// are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the reader's depth for the duration of this object, so
                                // the library's maximum-depth setting applies. The decrement
                                // before returning undoes it.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // The count from the data drives the loop below, not the 6 that
                                // Serialize writes, which is what lets shorter or longer arrays be
                                // read.
                                int size = reader.ReadArrayHeader();
                                string __Table__ = default;
                                string __Column__ = default;
                                string __Value__ = default;
                                string __ValueKind__ = default;
                                string __SourceTable__ = default;
                                string __SourceColumn__ = default;
                                // One iteration per element present in the data. Each case reads
                                // exactly one string or nil, keeping the reader aligned for the
                                // next position.
                                for (int i = 0; i < size; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            __Value__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 3:
                                            __ValueKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            __SourceTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 5:
                                            __SourceColumn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        // A position past 5 has no property here. Skip consumes
                                        // that element whole, and break falls through to the next
                                        // iteration of the loop.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built after the loop from the six locals, so any position
                                // missing from the data leaves its property null.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ProcedureAssignmentState
                                {
                                    Table = __Table__,
                                    Column = __Column__,
                                    Value = __Value__,
                                    ValueKind = __ValueKind__,
                                    SourceTable = __SourceTable__,
                                    SourceColumn = __SourceColumn__,
                                };
                                // Balances the DepthStep taken after the nil check. A nil input
                                // returns before either call, so the depth is left unchanged in
                                // that case.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Turns a ProcedureBranchState into a 6-element array and back. Positions
                        /// are 0 BranchId, 1 ConstructKind, 2 Line, 3 PredicateText, 4 Columns, 5
                        /// Predicate. The two int values are written directly, and the text, list
                        /// and ExprState values go through the resolver.
                        /// </summary>
                        internal sealed class ProcedureBranchStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureBranchState>
                        {
                            /// <summary>
                            /// Writes the header, then BranchId and Line as plain integers and the
                            /// other four properties through the resolver's formatters, keeping the
                            /// position order that Deserialize expects.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureBranchState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null branch becomes a single nil element, and Deserialize
                                // reads that nil back as null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // 6 must equal the number of values written below.
                                writer.WriteArrayHeader(6);
                                // BranchId is a non-nullable int written directly. MessagePack
                                // stores it in the smallest integer encoding that fits, and
                                // Deserialize reads any of those encodings back with ReadInt32.
                                writer.Write(value.BranchId);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ConstructKind, options);
                                writer.Write(value.Line);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PredicateText, options);
                                // Columns is written as one nested array at position 4, or nil
                                // when the list is null. Each BranchColumnRefState in it goes
                                // through the formatter the resolver returns for that type.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState>>().Serialize(ref writer, value.Columns, options);
                                // Predicate is an ExprState stored as a single element at position
                                // 5. Its encoding is whatever the resolver's ExprState formatter
                                // produces.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.Predicate, options);
                            }

                            /// <summary>
                            /// Reads the 6-position array, taking BranchId and Line straight from
                            /// the reader and the other properties from resolver formatters.
                            /// Missing trailing positions leave defaults: 0 for the ints, null for
                            /// the rest. Extra positions are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureBranchState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Depth is raised before the nested Columns list and Predicate
                                // expression are read, so their reads count one level deeper. An
                                // ExprState nested inside an ExprState adds levels until the
                                // configured maximum is hit.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                int size = reader.ReadArrayHeader();
                                int __BranchId__ = default;
                                string __ConstructKind__ = default;
                                int __Line__ = default;
                                string __PredicateText__ = default;
                                global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState> __Columns__ = default;
                                global::Snowflake.SnowConvert.Testbed.State.ExprState __Predicate__ = default;
                                for (int i = 0; i < size; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // ReadInt32 accepts any MessagePack integer whose
                                            // value fits in an int. It fails on nil, on a
                                            // non-integer element, or on a value outside the int
                                            // range.
                                            __BranchId__ = reader.ReadInt32();
                                            continue;
                                        case 1:
                                            __ConstructKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            __Line__ = reader.ReadInt32();
                                            continue;
                                        case 3:
                                            __PredicateText__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            // The list formatter reads the nested array at
                                            // position 4, or returns null for nil. Each element is
                                            // read with the resolver's BranchColumnRefState
                                            // formatter.
                                            __Columns__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState>>().Deserialize(ref reader, options);
                                            continue;
                                        case 5:
                                            // Reads position 5 with the resolver's ExprState
                                            // formatter. Whatever that formatter reads must be
                                            // exactly one element for position alignment to hold.
                                            __Predicate__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            continue;
                                        // Positions past 5 are unknown here and are skipped one
                                        // whole element at a time.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // All six properties are set together after the loop. A read that
                                // throws partway leaves no partly built branch behind.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ProcedureBranchState
                                {
                                    BranchId = __BranchId__,
                                    ConstructKind = __ConstructKind__,
                                    Line = __Line__,
                                    PredicateText = __PredicateText__,
                                    Columns = __Columns__,
                                    Predicate = __Predicate__,
                                };
                                // Restores the depth raised by DepthStep so sibling values read
                                // next start at this call's starting depth.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Turns a ProcedureColumnBindingState into an 8-element array and back.
                        /// Positions are 0 Table, 1 Column, 2 Operator, 3 Rank, 4 PairedWith, 5
                        /// ViaVariable, 6 ValueKind, 7 Transform. Rank is a nullable int and
                        /// Transform a nested ExprState.
                        /// </summary>
                        internal sealed class ProcedureColumnBindingStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState>
                        {
                            /// <summary>
                            /// Writes all eight properties in position order. Rank goes through the
                            /// resolver rather than being written directly because it is nullable
                            /// and may need to be written as nil.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null binding is written as nil and read back as null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // 8 matches the eight writes below.
                                writer.WriteArrayHeader(8);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Operator, options);
                                // The resolver's int? formatter writes nil for a null Rank and an
                                // integer otherwise. Rank 3 is written as the integer 3, and a
                                // missing rank as nil, and both come back unchanged.
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Rank, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PairedWith, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ViaVariable, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ValueKind, options);
                                // Transform is written as one element at position 7 by the
                                // resolver's ExprState formatter.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.Transform, options);
                            }

                            /// <summary>
                            /// Reads the 8-position array back into the eight properties. A missing
                            /// Rank position leaves Rank null, not 0, since its local defaults to a
                            /// null int?. Elements past position 7 are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raised before the nested Transform expression is read and
                                // lowered after the object is built.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                int size = reader.ReadArrayHeader();
                                string __Table__ = default;
                                string __Column__ = default;
                                string __Operator__ = default;
                                // Rank starts as null, so data too short to reach position 3 gives
                                // a binding with no rank rather than rank 0.
                                int? __Rank__ = default;
                                string __PairedWith__ = default;
                                string __ViaVariable__ = default;
                                string __ValueKind__ = default;
                                global::Snowflake.SnowConvert.Testbed.State.ExprState __Transform__ = default;
                                for (int i = 0; i < size; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            __Operator__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 3:
                                            // Reads Rank through the same int? formatter used to
                                            // write it, so both nil and an integer are accepted at
                                            // this position.
                                            __Rank__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            __PairedWith__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 5:
                                            __ViaVariable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 6:
                                            __ValueKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 7:
                                            // Reads the nested ExprState at position 7, which must
                                            // be exactly one element for the loop to stay aligned.
                                            __Transform__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            continue;
                                        // Positions past 7 are consumed whole by Skip and ignored.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Assembled after the loop, so any property whose position the
                                // data did not reach keeps its default.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState
                                {
                                    Table = __Table__,
                                    Column = __Column__,
                                    Operator = __Operator__,
                                    Rank = __Rank__,
                                    PairedWith = __PairedWith__,
                                    ViaVariable = __ViaVariable__,
                                    ValueKind = __ValueKind__,
                                    Transform = __Transform__,
                                };
                                // Balances the DepthStep taken for this binding.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Turns a ProcedureColumnDefinitionState into a 5-element array and back.
                        /// Positions are 0 Name, 1 Kind, 2 Expression, 3 SourceColumns, 4
                        /// ValueExpression, and Serialize and Deserialize must keep them in that
                        /// order.
                        /// </summary>
                        internal sealed class ProcedureColumnDefinitionStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState>
                        {
                            /// <summary>
                            /// Writes the three strings, then the SourceColumns list and the
                            /// ValueExpression tree, each as one element through the resolver's
                            /// formatters.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null definition is written as nil and read back as null. This
                                // also holds for null entries inside the definition lists of
                                // ProcedureJoinState that this formatter is asked to write.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // 5 equals the number of writes that follow.
                                writer.WriteArrayHeader(5);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Kind, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Expression, options);
                                // SourceColumns becomes one nested array of strings, or nil when
                                // the list is null. An empty list stays an empty array and is not
                                // turned into nil.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.SourceColumns, options);
                                // ValueExpression is the last position. Its encoding is left
                                // entirely to the resolver's ExprState formatter.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.ValueExpression, options);
                            }

                            /// <summary>
                            /// Reads the 5-position array. A shorter array leaves later properties
                            /// null: a 2-element array sets only Name and Kind. Elements past
                            /// position 4 are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the depth before the nested list and expression are read,
                                // and the decrement happens after the object is built.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                int size = reader.ReadArrayHeader();
                                string __Name__ = default;
                                string __Kind__ = default;
                                string __Expression__ = default;
                                global::System.Collections.Generic.IReadOnlyList<string> __SourceColumns__ = default;
                                global::Snowflake.SnowConvert.Testbed.State.ExprState __ValueExpression__ = default;
                                for (int i = 0; i < size; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            __Kind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            __Expression__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 3:
                                            // Reads the nested string list at position 3, or null
                                            // for nil, through the resolver's list formatter.
                                            __SourceColumns__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            // Reads position 4 with the resolver's ExprState
                                            // formatter, consuming exactly one element.
                                            __ValueExpression__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            continue;
                                        // Unknown positions past 4 are skipped whole so the loop
                                        // stays aligned.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built from the five locals once every element of the array has
                                // been consumed.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState
                                {
                                    Name = __Name__,
                                    Kind = __Kind__,
                                    Expression = __Expression__,
                                    SourceColumns = __SourceColumns__,
                                    ValueExpression = __ValueExpression__,
                                };
                                // Restores the depth taken by DepthStep for this definition.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Turns a ProcedureJoinState into an 8-element array and back. Positions
                        /// are 0 LeftTable, 1 LeftColumns, 2 RightTable, 3 RightColumns, 4
                        /// JoinType, 5 IsAnti, 6 LeftColumnDefinitions, 7 RightColumnDefinitions.
                        /// The left and right sides use matching kinds of value at matching
                        /// positions, so swapping two writes would still read without error but
                        /// with the sides exchanged.
                        /// </summary>
                        internal sealed class ProcedureJoinStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureJoinState>
                        {
                            /// <summary>
                            /// Writes the eight properties in position order. IsAnti is written
                            /// directly as a bool, and every string, list and definition list goes
                            /// through the resolver.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureJoinState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null join is written as nil and read back as null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // 8 matches the eight writes below.
                                writer.WriteArrayHeader(8);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LeftTable, options);
                                // LeftColumns and RightColumns are each written as one nested
                                // string array, or nil when null, at positions 1 and 3.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.LeftColumns, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RightTable, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.RightColumns, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.JoinType, options);
                                // IsAnti is a non-nullable bool written directly as true or false
                                // at position 5, and Deserialize reads it with ReadBoolean.
                                writer.Write(value.IsAnti);
                                // Each definition list becomes one nested array. Its elements are
                                // written by whatever formatter the resolver returns for
                                // ProcedureColumnDefinitionState, and a null entry in the list is
                                // written as nil by that formatter.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState>>().Serialize(ref writer, value.LeftColumnDefinitions, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState>>().Serialize(ref writer, value.RightColumnDefinitions, options);
                            }

                            /// <summary>
                            /// Reads the 8-position array back into the join. If the data stops
                            /// before position 5, IsAnti stays false and the later lists stay null.
                            /// Extra elements past position 7 are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureJoinState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raised before the nested lists of definitions are read, so each
                                // definition read inside them counts one level deeper.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                int size = reader.ReadArrayHeader();
                                string __LeftTable__ = default;
                                global::System.Collections.Generic.IReadOnlyList<string> __LeftColumns__ = default;
                                string __RightTable__ = default;
                                global::System.Collections.Generic.IReadOnlyList<string> __RightColumns__ = default;
                                string __JoinType__ = default;
                                // IsAnti defaults to false when the data has no element at
                                // position 5.
                                bool __IsAnti__ = default;
                                global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState> __LeftColumnDefinitions__ = default;
                                global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState> __RightColumnDefinitions__ = default;
                                for (int i = 0; i < size; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __LeftTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            __LeftColumns__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            __RightTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 3:
                                            __RightColumns__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            continue;
                                        case 4:
                                            __JoinType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 5:
                                            // ReadBoolean needs a true or false element here and
                                            // fails on nil or any other type.
                                            __IsAnti__ = reader.ReadBoolean();
                                            continue;
                                        case 6:
                                            // Reads the nested definition arrays, or null for nil,
                                            // through the resolver's list formatter for
                                            // ProcedureColumnDefinitionState.
                                            __LeftColumnDefinitions__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState>>().Deserialize(ref reader, options);
                                            continue;
                                        case 7:
                                            __RightColumnDefinitions__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnDefinitionState>>().Deserialize(ref reader, options);
                                            continue;
                                        // Elements past position 7 are consumed whole and ignored.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built after the loop, so a read that throws leaves no partly
                                // filled join.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ProcedureJoinState
                                {
                                    LeftTable = __LeftTable__,
                                    LeftColumns = __LeftColumns__,
                                    RightTable = __RightTable__,
                                    RightColumns = __RightColumns__,
                                    JoinType = __JoinType__,
                                    IsAnti = __IsAnti__,
                                    LeftColumnDefinitions = __LeftColumnDefinitions__,
                                    RightColumnDefinitions = __RightColumnDefinitions__,
                                };
                                // Balances the DepthStep taken for this join.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Turns a ProcedureParameterBindingState into a 3-element array and back.
                        /// Positions are 0 Parameter, 1 Bindings, 2 BranchLinked, with the bool
                        /// written directly at the end.
                        /// </summary>
                        internal sealed class ProcedureParameterBindingStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingState>
                        {
                            /// <summary>
                            /// Writes the parameter name, the nested Bindings list and the
                            /// BranchLinked flag in that position order.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null parameter binding is written as nil and read back as
                                // null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                // 3 matches the three writes that follow.
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Parameter, options);
                                // Bindings is one nested array at position 1, or nil when the list
                                // is null. Each element is written by the formatter the resolver
                                // returns for ProcedureColumnBindingState.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState>>().Serialize(ref writer, value.Bindings, options);
                                // BranchLinked is written directly as a MessagePack true or false,
                                // without a resolver lookup.
                                writer.Write(value.BranchLinked);
                            }

                            /// <summary>
                            /// Reads the 3-position array. A 2-element array leaves BranchLinked
                            /// false, and an empty array leaves Parameter and Bindings null as
                            /// well. Elements past position 2 are skipped.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raised before the nested Bindings list is read and lowered after
                                // the object is built.
                                options.Security.DepthStep(ref reader);
                                global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
                                int size = reader.ReadArrayHeader();
                                string __Parameter__ = default;
                                global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState> __Bindings__ = default;
                                bool __BranchLinked__ = default;
                                for (int i = 0; i < size; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Parameter__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            continue;
                                        case 1:
                                            // Reads the nested list at position 1 through the
                                            // resolver, so each binding inside it is read by the
                                            // resolver's ProcedureColumnBindingState formatter.
                                            __Bindings__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ProcedureColumnBindingState>>().Deserialize(ref reader, options);
                                            continue;
                                        case 2:
                                            // ReadBoolean expects true or false at position 2 and
                                            // fails on nil or any other element type.
                                            __BranchLinked__ = reader.ReadBoolean();
                                            continue;
                                        // Any position past 2 is skipped as one whole element.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Assembled from the three locals after the array has been fully
                                // consumed.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ProcedureParameterBindingState
                                {
                                    Parameter = __Parameter__,
                                    Bindings = __Bindings__,
                                    BranchLinked = __BranchLinked__,
                                };
                                // Restores the depth raised for this parameter binding before
                                // returning it.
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
