/*
 * Streams a BLAST XML report with XmlReader in one forward pass and builds a BlastOutput from it.
 * Every element start records its local name, and the Iteration, Hit and Hsp starts also make the
 * model add a new record. Each later text node is then handed to setValue under the name of the
 * element that was opened last. A flag that is raised while an Iteration is open sends
 * Statistics_* values either to the iteration setters or to the report-level setters. Only the HSP
 * coordinates, scores and counts are parsed here, always with the invariant culture; every other
 * value reaches the model as the raw string.
 */
using System;
using System.Globalization;
using System.Xml;

namespace WinBLAST.xmlBlastOutput
{
	#region XmlBlastOutputReader

	/// <summary>
	/// Reads the XML report that BLAST writes (-outfmt 5, root element BlastOutput) with one
	/// sequential pass and fills a BlastOutput only through the model's own setters. Elements that
	/// the model has no member for are passed over.
	/// </summary>
	internal class XmlBlastOutputReader
	{
		/// <summary>
		/// The report's DOCTYPE names a DTD on a remote server. It is neither fetched nor read, so
		/// the reader works offline.
		/// </summary>
		internal static BlastOutput read( String fileName ) {
			XmlReaderSettings settings = new XmlReaderSettings();
			// Ignore is needed rather than Prohibit, because Prohibit makes XmlReader throw as
			// soon as it meets the DOCTYPE that the report carries.
			settings.DtdProcessing = DtdProcessing.Ignore;
			settings.XmlResolver = null;

			BlastOutput blastOutput = new BlastOutput();
			// This holds the most recently opened element and is not cleared at end tags.
			// Whitespace between tags arrives as Whitespace nodes, not Text, so it never reaches
			// setValue under a stale name.
			String element = null;
			// Statistics_* elements stand both in Iteration_stat and in BlastOutput_mbstat.
			bool inIteration = false;
			// The using block closes the file even when a parse error or a failed number
			// conversion escapes from the loop.
			using( XmlReader reader = XmlReader.Create( fileName, settings ) ) {
				while( reader.Read() ) {
					if( reader.NodeType == XmlNodeType.Element ) {
						element = reader.LocalName;
						// The add calls run at the start tag, before any child text arrives, so
						// every Iteration_*, Hit_* or Hsp_* value is set after the record it
						// belongs to has been created.
						if( element == "Iteration" ) {
							blastOutput.addIteration();
							inIteration = true;
						} else if( element == "Hit" ) {
							blastOutput.addHit();
						} else if( element == "Hsp" ) {
							blastOutput.addHsp();
						}
					} else if( reader.NodeType == XmlNodeType.EndElement ) {
						if( reader.LocalName == "Iteration" ) {
							// Past the last Iteration end tag the flag stays false, so any
							// Statistics_* text that follows goes to the report-level setters.
							inIteration = false;
						}
					} else if( reader.NodeType == XmlNodeType.Text ) {
						// A value is set once per text node, so it does not depend on how deeply
						// the element is nested.
						setValue( blastOutput, element, reader.Value, inIteration );
					}
				}
			}
			// If the report has no Iteration, Hit or Hsp elements, the model is returned with only
			// its general and parameter values set.
			return blastOutput;
		}

		private static int toInt( String value ) {
			// Throws FormatException on empty or non-numeric text and OverflowException past the
			// Int32 range. Either one ends read with no model returned.
			return int.Parse( value, CultureInfo.InvariantCulture );
		}

		/// <summary>
		/// BLAST writes doubles such as 2.39556e-134 whatever the machine's locale is.
		/// </summary>
		private static double toDouble( String value ) {
			// With the invariant culture, "24.3" becomes 24.3 even when the current culture uses a
			// comma as its decimal separator.
			return double.Parse( value, CultureInfo.InvariantCulture );
		}

		private static void setValue( BlastOutput blastOutput, String element, String value,
			bool inIteration ) {
			// Names that are not listed, such as the container elements, match no case and leave
			// the model unchanged.
			switch( element ) {
				#region General
				case "BlastOutput_program": blastOutput.setProgram( value ); break;
				case "BlastOutput_version": blastOutput.setVersion( value ); break;
				case "BlastOutput_reference": blastOutput.setReference( value ); break;
				case "BlastOutput_db": blastOutput.setDatabase( value ); break;
				case "BlastOutput_query-ID": blastOutput.setQueryID( value ); break;
				case "BlastOutput_query-def": blastOutput.setQueryDefinition( value ); break;
				case "BlastOutput_query-len": blastOutput.setQueryLength( value ); break;
				case "BlastOutput_query-seq": blastOutput.setQuerySequence( value ); break;
				#endregion

				#region Parameters
				case "Parameters_matrix": blastOutput.setParametersMatrix( value ); break;
				case "Parameters_expect": blastOutput.setParametersExpect( value ); break;
				case "Parameters_include": blastOutput.setParametersInclude( value ); break;
				case "Parameters_sc-match": blastOutput.setParametersScMatch( value ); break;
				case "Parameters_sc-mismatch": blastOutput.setParametersScMismatch( value ); break;
				case "Parameters_gap-open": blastOutput.setParametersGapOpen( value ); break;
				case "Parameters_gap-extend": blastOutput.setParametersGapExtend( value ); break;
				case "Parameters_filter": blastOutput.setParametersFilter( value ); break;
				case "Parameters_pattern": blastOutput.setParametersPattern( value ); break;
				case "Parameters_entrez-query": blastOutput.setParametersEntrezQuery( value ); break;
				#endregion

				#region Iteration
				case "Iteration_iter-num": blastOutput.setIterationNumber( value ); break;
				case "Iteration_query-ID": blastOutput.setIterationQueryID( value ); break;
				case "Iteration_query-def": blastOutput.setIterationQueryDefinition( value ); break;
				case "Iteration_query-len": blastOutput.setIterationQueryLength( value ); break;
				case "Iteration_message": blastOutput.setIterationMessage( value ); break;
				#endregion

				#region Hit
				case "Hit_num": blastOutput.setHitNum( value ); break;
				case "Hit_id": blastOutput.setHitID( value ); break;
				case "Hit_def": blastOutput.setHitDef( value ); break;
				case "Hit_accession": blastOutput.setHitAccession( value ); break;
				case "Hit_len": blastOutput.setHitLength( value ); break;
				#endregion

				#region Hsp
				case "Hsp_num": blastOutput.setHspNum( value ); break;
				// Only some HSP fields are converted. For example, Hsp_bit-score "24.3" is stored
				// as the double 24.3, while Hsp_score "13" stays the string "13".
				case "Hsp_bit-score": blastOutput.setBitScore( toDouble( value ) ); break;
				case "Hsp_score": blastOutput.setScore( value ); break;
				case "Hsp_evalue": blastOutput.setEValue( toDouble( value ) ); break;
				case "Hsp_query-from": blastOutput.setQueryFrom( toInt( value ) ); break;
				case "Hsp_query-to": blastOutput.setQueryTo( toInt( value ) ); break;
				case "Hsp_hit-from": blastOutput.setHitFrom( toInt( value ) ); break;
				case "Hsp_hit-to": blastOutput.setHitTo( toInt( value ) ); break;
				case "Hsp_pattern-from": blastOutput.setPatternFrom( value ); break;
				case "Hsp_pattern-to": blastOutput.setPatternTo( value ); break;
				case "Hsp_query-frame": blastOutput.setQueryFrame( value ); break;
				case "Hsp_hit-frame": blastOutput.setHitFrame( toInt( value ) ); break;
				case "Hsp_identity": blastOutput.setIdentity( toInt( value ) ); break;
				case "Hsp_positive": blastOutput.setPositive( toInt( value ) ); break;
				case "Hsp_gaps": blastOutput.setGaps( toInt( value ) ); break;
				case "Hsp_align-len": blastOutput.setAlignLength( toInt( value ) ); break;
				case "Hsp_density": blastOutput.setDensity( value ); break;
				case "Hsp_qseq": blastOutput.setQSeq( value ); break;
				case "Hsp_hseq": blastOutput.setHSeq( value ); break;
				case "Hsp_midline": blastOutput.setMidLine( value ); break;
				#endregion

				#region Statistics
				// The same element name maps to two setters. For example, Statistics_kappa inside
				// an Iteration sets that iteration's kappa, and after the iterations it sets the
				// report-wide kappa.
				case "Statistics_db-num":
					if( inIteration ) blastOutput.setIterationStatisticsDbNumber( value );
					else blastOutput.setStatisticsDbNumber( value );
					break;
				case "Statistics_db-len":
					if( inIteration ) blastOutput.setIterationStatisticsDbLength( value );
					else blastOutput.setStatisticsDbLength( value );
					break;
				case "Statistics_hsp-len":
					if( inIteration ) blastOutput.setIterationStatisticsHspLength( value );
					else blastOutput.setStatisticsHspLength( value );
					break;
				case "Statistics_eff-space":
					if( inIteration ) blastOutput.setIterationStatisticsEffSpace( value );
					else blastOutput.setStatisticsEffSpace( value );
					break;
				case "Statistics_kappa":
					if( inIteration ) blastOutput.setIterationStatisticsKappa( value );
					else blastOutput.setStatisticsKappa( value );
					break;
				case "Statistics_lambda":
					if( inIteration ) blastOutput.setIterationStatisticsLambda( value );
					else blastOutput.setStatisticsLambda( value );
					break;
				case "Statistics_entropy":
					if( inIteration ) blastOutput.setIterationStatisticsEntropy( value );
					else blastOutput.setStatisticsEntropy( value );
					break;
				#endregion
			}
		}
	}
	#endregion

} // END -- of namespace xmlBlastOutput
