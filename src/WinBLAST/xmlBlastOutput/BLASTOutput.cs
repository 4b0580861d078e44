/*
 * Holds the data of a search report as a tree of plain objects. A BlastOutput owns a list of
 * BlastIteration objects, each iteration owns a list of BlastHit objects, and each hit owns a list
 * of BlastHsp objects; BlastParameters and BlastStatistics objects hang off the top, and each
 * iteration has its own BlastStatistics. Every list level keeps a current-item cursor, so callers
 * fill the tree by calling addIteration, addHit and addHsp in nesting order and then the flat
 * setters on BlastOutput, which forward through the cursors to the innermost current object.
 * Reading works the same way, with one-based setCurrent calls moving the cursors first.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace WinBLAST.xmlBlastOutput
{
	#region BlastHit
	
	/// <summary>
	/// Groups the BlastHsp records of one hit with the hit's own descriptive fields; every
	/// hsp-level call acts on whichever BlastHsp m_currHsp points at, never on the list as a whole.
	/// </summary>
	internal class BlastHit
	{		
		/// <summary>
		/// The hit's descriptive values are kept as the strings given, with no parsing or checks,
		/// so m_hitLength stays text even though the getter hands it back for numeric use by
		/// callers.
		/// </summary>
		private String m_hitNum;
        private String m_hitID;
        private String m_hitDef;
        private String m_hitAccession;
        private String m_hitLength;

        /// <summary>
        /// Cursor into m_hitHsps that every hsp-level getter and setter forwards to; it is null
        /// until addHsp or setCurrentHsp runs, so an hsp call before that throws
        /// NullReferenceException.
        /// </summary>
        private BlastHsp m_currHsp;
        /// <summary>
        /// Holds BlastHsp objects in the order they were added; that order fixes both the one-based
        /// numbering used by setCurrentHsp and the order in which ToString prints them.
        /// </summary>
        private ArrayList m_hitHsps;
		
		#region Constructor
		/// <summary>
		/// Starts with no current BlastHsp and an empty list, so getNumOfHsps returns 0 and
		/// ToString prints only the five hit fields.
		/// </summary>
		internal BlastHit() {
            m_currHsp = null;
            m_hitHsps = new ArrayList();
		}
		#endregion
		
		#region Accessors
		#region Hit
		internal void setHitNum( String hitNum ) {
            this.m_hitNum = hitNum;
        }

        internal void setHitID( String hitID ) {
            this.m_hitID = hitID;
        }

        internal String getHitID() {
            return this.m_hitID;
        }

        internal void setHitDef( String hitDef ) {
            this.m_hitDef = hitDef;
        }

        internal String getHitDef() {
            return this.m_hitDef;
        }

        internal void setHitAccession( String hitAccession ) {
            this.m_hitAccession = hitAccession;
        }

        internal void setHitLength( String hitLength ) {
            this.m_hitLength = hitLength;
        }

        internal String getHitLength() {
            return this.m_hitLength;
        }
		#endregion

        #region Hsp
        /// <summary>
        /// Counts every BlastHsp added so far; a caller can loop i from 1 to this value with
        /// setCurrentHsp to visit each one in turn.
        /// </summary>
        internal int getNumOfHsps() {
            return m_hitHsps.Count;
        }

        /// <summary>
        /// Takes a one-based position: i = 1 selects m_hitHsps[0]. With 3 entries, valid values are
        /// 1 to 3; 0 or 4 make ArrayList throw ArgumentOutOfRangeException before the assignment,
        /// so the cursor is left unchanged. The cast holds because addHsp is the only code that
        /// adds to the list.
        /// </summary>
        internal void setCurrentHsp( int i ) {
            this.m_currHsp = (BlastHsp)m_hitHsps[i-1];
        }

        /// <summary>
        /// Appends a fresh, empty BlastHsp and makes it current, so the setters that follow fill
        /// the new one. Calling it twice leaves the cursor on the second; setCurrentHsp(1) is
        /// needed to go back to the first.
        /// </summary>
        internal void addHsp() {
            this.m_currHsp = new BlastHsp();
            m_hitHsps.Add( m_currHsp );
        }

        /// <summary>
        /// From here down each method only forwards to the current BlastHsp, so its value lands on,
        /// or is read from, whichever one was last added or selected.
        /// </summary>
        internal void setHspNum( String hspNum ) {
            this.m_currHsp.setHspNum( hspNum );
        }

        internal void setBitScore( double bitScore ) {
            this.m_currHsp.setBitScore( bitScore );
        }

        /// <summary>
        /// Getters read the current BlastHsp directly; with no current one they throw instead of
        /// returning a default value.
        /// </summary>
        internal double getBitScore() {
            return this.m_currHsp.getBitScore();
        }

        internal void setScore( String score ) {
            this.m_currHsp.setScore( score );
        }

        internal String getScore() {
            return this.m_currHsp.getScore();
        }

        internal void setEValue( double evalue ) {
            this.m_currHsp.setEValue( evalue );
        }

        internal double getEValue() {
            return this.m_currHsp.getEValue();
        }

        internal void setQueryFrom( int queryFrom ) {
            this.m_currHsp.setQueryFrom( queryFrom );
        }

        internal int getQueryFrom() {
            return this.m_currHsp.getQueryFrom();
        }

        internal void setQueryTo( int queryTo ) {
            this.m_currHsp.setQueryTo( queryTo );
        }

        internal int getQueryTo() {
            return this.m_currHsp.getQueryTo();
        }

        internal void setHitFrom( int hitFrom ) {
            this.m_currHsp.setHitFrom( hitFrom );
        }

        internal int getHitFrom() {
            return this.m_currHsp.getHitFrom();
        }

        internal void setHitTo( int hitTo ) {
            this.m_currHsp.setHitTo( hitTo );
        }

        internal int getHitTo() {
            return this.m_currHsp.getHitTo();
        }

        internal void setPatternFrom( String patternFrom ) {
            this.m_currHsp.setPatternFrom( patternFrom );
        }

        internal void setPatternTo( String patternTo ) {
            this.m_currHsp.setPatternTo( patternTo );
        }

        internal void setQueryFrame( String queryFrame ) {
            this.m_currHsp.setQueryFrame( queryFrame );
        }

        internal void setHitFrame( int hitFrame ) {
            this.m_currHsp.setHitFrame( hitFrame );
        }

        internal int getHitFrame() {
            return this.m_currHsp.getHitFrame();
        }

        internal void setIdentity( int identity ) {
            this.m_currHsp.setIdentity( identity );
        }

        internal int getIdentity() {
            return this.m_currHsp.getIdentity();
        }

        internal void setPositive( int positive ) {
            this.m_currHsp.setPositive( positive );
        }

        internal int getPositive() {
            return this.m_currHsp.getPositive();
        }

        internal void setGaps( int gaps ) {
            this.m_currHsp.setGaps( gaps );
        }

        internal int getGaps() {
            return this.m_currHsp.getGaps();
        }

        internal void setAlignLength( int alignLength ) {
            this.m_currHsp.setAlignLength( alignLength );
        }

        internal int getAlignLength() {
            return this.m_currHsp.getAlignLength();
        }

        internal void setDensity( String density ) {
            this.m_currHsp.setDensity( density );
        }

        internal void setQSeq( String qSeq ) {
            this.m_currHsp.setQSeq( qSeq );
        }

        internal String getQSeq() {
            return this.m_currHsp.getQSeq();
        }

        internal void setHSeq( String hSeq ) {
            this.m_currHsp.setHSeq( hSeq );
        }

        internal String getHSeq() {
            return this.m_currHsp.getHSeq();
        }

        internal void setMidLine( String midLine ) {
            this.m_currHsp.setMidLine( midLine );
        }

        internal String getMidLine() {
            return this.m_currHsp.getMidLine();
        }
        #endregion
		#endregion

        /// <summary>
        /// Prints the five hit fields one per line, then each BlastHsp's text in list order, each
        /// followed by a newline; a null field prints as empty text after its label.
        /// </summary>
        public override String ToString() {
            String ifoStr = "Hit Number: " + m_hitNum + "\n" +
                            "Hit ID: " + m_hitID + "\n" +
                            "Hit Definition: " + m_hitDef + "\n" +
                            "Hit Accession: " + m_hitAccession + "\n" +
                            "Hit Length: " + m_hitLength + "\n";

            // Walking the list with an enumerator does not move m_currHsp, so printing leaves the
            // cursor where callers put it.
            IEnumerator hspEnum = m_hitHsps.GetEnumerator();
            while( hspEnum.MoveNext() ) {
                // Concatenating hspEnum.Current calls BlastHsp.ToString on each element.
                ifoStr += hspEnum.Current + "\n";
            }
            return ifoStr;
        }

    }
    #endregion    
    
	#region BlastHsp
	
	/// <summary>
	/// Holds the values of a single aligned region as set by its callers; it stores what it is
	/// given, does no validation and computes nothing.
	/// </summary>
	internal class BlastHsp
	{
        /// <summary>
        /// Some values are kept as text and others as numbers; the numeric ones stay 0 until set,
        /// so an unset position prints as 0 rather than empty in ToString.
        /// </summary>
        private String m_hspNum;
        /// <summary>
        /// m_bitScore and m_evalue are doubles, so ToString formats them with the current culture,
        /// which may use a comma as the decimal separator.
        /// </summary>
        private double m_bitScore;
        private String m_score;
        private double m_evalue;
        /// <summary>
        /// The four from/to positions are plain ints with no ordering check; nothing here requires
        /// a From value to be at most its To value.
        /// </summary>
        private int m_queryFrom;
        private int m_queryTo;
        private int m_hitFrom;
        private int m_hitTo;
        private String m_patternFrom;
        private String m_patternTo;
        private String m_queryFrame;
        /// <summary>
        /// m_hitFrame is an int while m_queryFrame is kept as text, so the two are set through
        /// different parameter types.
        /// </summary>
        private int m_hitFrame;
        private int m_identity;
        private int m_positive;
        private int m_gaps;
        private int m_alignLength;
        private String m_density;
        /// <summary>
        /// m_qSeq, m_midLine and m_hSeq are printed last by ToString, stacked one per line in the
        /// order m_qSeq, m_midLine, m_hSeq.
        /// </summary>
        private String m_qSeq;
        private String m_hSeq;
        private String m_midLine;
		
        #region Constructor
		/// <summary>
		/// Leaves every field at its default: null for strings and 0 for ints and doubles.
		/// </summary>
		internal BlastHsp()
		{
		}
		#endregion
		
		#region Accessors
        internal void setHspNum( String hspNum ) {
            this.m_hspNum = hspNum;
        }

        internal void setBitScore( double bitScore ) {
            this.m_bitScore = bitScore;
        }

        internal double getBitScore() {
            return this.m_bitScore;
        }

        internal void setScore( String score ) {
            this.m_score = score;
        }

        internal String getScore() {
            return this.m_score;
        }

        internal void setEValue( double evalue ) {
            this.m_evalue = evalue;
        }

        internal double getEValue() {
            return this.m_evalue;
        }

        internal void setQueryFrom( int queryFrom ) {
            this.m_queryFrom = queryFrom;
        }

        internal int getQueryFrom() {
            return this.m_queryFrom;
        }

        internal void setQueryTo( int queryTo ) {
            this.m_queryTo = queryTo;
        }

        internal int getQueryTo() {
            return this.m_queryTo;
        }

        internal void setHitFrom( int hitFrom ) {
            this.m_hitFrom = hitFrom;
        }

        internal int getHitFrom() {
            return this.m_hitFrom;
        }

        internal void setHitTo( int hitTo ) {
            this.m_hitTo = hitTo;
        }

        internal int getHitTo() {
            return this.m_hitTo;
        }

        internal void setPatternFrom( String patternFrom ) {
            this.m_patternFrom = patternFrom;
        }

        internal void setPatternTo( String patternTo ) {
            this.m_patternTo = patternTo;
        }

        internal void setQueryFrame( String queryFrame ) {
            this.m_queryFrame = queryFrame;
        }

        internal void setHitFrame( int hitFrame ) {
            this.m_hitFrame = hitFrame;
        }

        internal int getHitFrame() {
            return this.m_hitFrame;
        }

        internal void setIdentity( int identity ) {
            this.m_identity = identity;
        }

        internal int getIdentity() {
            return this.m_identity;
        }

        internal void setPositive( int positive ) {
            this.m_positive = positive;
        }

        internal int getPositive() {
            return this.m_positive;
        }

        internal void setGaps( int gaps ) {
            this.m_gaps = gaps;
        }

        internal int getGaps() {
            return this.m_gaps;
        }

        internal void setAlignLength( int alignLength ) {
            this.m_alignLength = alignLength;
        }

        internal int getAlignLength() {
            return this.m_alignLength;
        }

        internal void setDensity( String density ) {
            this.m_density = density;
        }

        internal void setQSeq( String qSeq ) {
            this.m_qSeq = qSeq;
        }

        internal String getQSeq() {
            return this.m_qSeq;
        }

        internal void setHSeq( String hSeq ) {
            this.m_hSeq = hSeq;
        }

        internal String getHSeq() {
            return this.m_hSeq;
        }

        internal void setMidLine( String midLine ) {
            this.m_midLine = midLine;
        }

        internal String getMidLine() {
            return this.m_midLine;
        }
		#endregion

        /// <summary>
        /// Labels each stored field on its own line, then appends m_qSeq, m_midLine and m_hSeq
        /// without labels so they line up as three rows. No newline follows m_hSeq;
        /// BlastHit.ToString adds one after each entry.
        /// </summary>
        public override String ToString() {
            String ifoStr =  "Hsp Number: " + m_hspNum + "\n" +
                             "Bit Score: " + m_bitScore + "\n" +
                             "Score: " + m_score + "\n" +
                             "E-Value: " + m_evalue + "\n" +
                             "Query From: " + m_queryFrom + "\n" +
                             "Query To: " + m_queryTo + "\n" +
                             "Hit From: " + m_hitFrom + "\n" +
                             "Hit To: " + m_hitTo + "\n" +
                             "Pattern From: " + m_patternFrom + "\n" +
                             "Pattern To: " + m_patternTo + "\n" +
                             "Query Frame: " + m_queryFrame + "\n" +
                             "Hit Frame: " + m_hitFrame + "\n" +
                             "Identity: " + m_identity + "\n" +
                             "Positive: " + m_positive + "\n" +
                             "Gaps: " + m_gaps + "\n" +
                             "Alignment Length: " + m_alignLength + "\n" +
                             "Score Density: " + m_density + "\n" +
                             m_qSeq + "\n" +
                             m_midLine + "\n" +
                             m_hSeq;
            return ifoStr;
        }

    }
    #endregion
    
	#region BlastIteration
	
	/// <summary>
	/// One iteration of results: query fields, a list of hits with a current-hit cursor, its own
	/// lazily built BlastStatistics and a message string. Every hit-level method forwards through
	/// m_currHit, and hsp-level calls go one level further through that hit's own cursor.
	/// </summary>
	internal class BlastIteration
	{		
		private String m_iterationNumber;
        private String m_queryID;
        private String m_queryDefinition;
        private String m_queryLength;

        /// <summary>
        /// Null until addHit or setCurrentHit runs; any hit or hsp call before that throws
        /// NullReferenceException.
        /// </summary>
        private BlastHit m_currHit;
        private ArrayList m_hits;

        /// <summary>
        /// Separate from the statistics held by BlastOutput; created only when a setStatistics
        /// method here runs, so it stays null for an iteration that gets none.
        /// </summary>
        private BlastStatistics m_statistics;
        private String m_message;
		
		#region Constructor
		/// <summary>
		/// Starts with no hits, no statistics object and a null message.
		/// </summary>
		internal BlastIteration() {
            m_currHit = null;
            m_hits = new ArrayList();
		}
		#endregion

        #region Accessors
        #region ToString
        /// <summary>
        /// Concatenating a null m_statistics gives empty text in C#, so an iteration without
        /// statistics prints a blank line before the message instead of failing.
        /// </summary>
        public override String ToString() {
            String ifoStr =  "Iteration Number: " + m_iterationNumber + "\n" +
                             "Query ID: " + m_queryID + "\n" +
                             "Query Definition: " + m_queryDefinition + "\n" +
                             "Query Length: " + m_queryLength + "\n";

            // Hits are printed in the order added, each through BlastHit.ToString, which in turn
            // prints that hit's BlastHsp entries.
            IEnumerator hitEnum = m_hits.GetEnumerator();
            while( hitEnum.MoveNext() ) {
                ifoStr += hitEnum.Current + "\n";
            }
            ifoStr += m_statistics + "\n";
            // The message line comes last with no trailing newline; BlastOutput.ToString adds one
            // after each iteration.
            ifoStr += "Message: " + m_message;
            return ifoStr;
        }
        #endregion

        #region Iteration
        internal void setIterationNumber( String iterationNumber ) {
            this.m_iterationNumber = iterationNumber;
        }

        internal void setQueryID( String queryID ) {
            this.m_queryID = queryID;
        }

        internal void setQueryDefinition( String queryDefinition ) {
            this.m_queryDefinition = queryDefinition;
        }

        internal void setQueryLength( String queryLength ) {
            this.m_queryLength = queryLength;
        }
        #endregion
		
		#region Hit
		#region BlastHit
        internal int getNumOfHits() {
            return m_hits.Count;
        }

        /// <summary>
        /// One-based like setCurrentHsp: i = 2 selects m_hits[1]. Moving the hit cursor does not
        /// touch any hit's own cursor, so each hit keeps whichever BlastHsp was last current in it.
        /// </summary>
        internal void setCurrentHit( int i ) {
            this.m_currHit = (BlastHit)m_hits[i-1];
        }

        /// <summary>
        /// The new hit has no entries and a null hsp cursor, so addHsp must follow before any hsp
        /// setter is called.
        /// </summary>
        internal void addHit() {
            this.m_currHit = new BlastHit();
            m_hits.Add( m_currHit );
        }

        /// <summary>
        /// The hit setters and getters below act only on m_currHit, leaving other hits in this
        /// iteration untouched.
        /// </summary>
        internal void setHitNum( String hitNum ) {
            this.m_currHit.setHitNum( hitNum );
        }

        internal void setHitID( String hitID ) {
            this.m_currHit.setHitID( hitID );
        }

        internal String getHitID() {
            return this.m_currHit.getHitID();
        }

        internal void setHitDef( String hitDef ) {
            this.m_currHit.setHitDef( hitDef );
        }

        internal String getHitDef() {
            return this.m_currHit.getHitDef();
        }

        internal void setHitAccession( String hitAccession ) {
            this.m_currHit.setHitAccession( hitAccession );
        }

        internal void setHitLength( String hitLength ) {
            this.m_currHit.setHitLength( hitLength );
        }

        internal String getHitLength() {
            return this.m_currHit.getHitLength();
        }
        #endregion
		
        #region BlastHsp
        /// <summary>
        /// Counts the entries of the current hit only, not of the whole iteration.
        /// </summary>
        internal int getNumOfHsps() {
            return this.m_currHit.getNumOfHsps();
        }

        /// <summary>
        /// Passes the one-based index down unchanged; the range check happens against the current
        /// hit's list.
        /// </summary>
        internal void setCurrentHsp( int i ) {
            this.m_currHit.setCurrentHsp( i );
        }

        internal void addHsp() {
            this.m_currHit.addHsp();
        }

        /// <summary>
        /// Each hsp method below passes through two cursors, m_currHit here and m_currHsp inside
        /// that hit, so both must be set first.
        /// </summary>
        internal void setHspNum( String hspNum ) {
            this.m_currHit.setHspNum( hspNum );
        }

        internal void setBitScore( double bitScore ) {
            this.m_currHit.setBitScore( bitScore );
        }

        internal double getBitScore() {
            return this.m_currHit.getBitScore();
        }

        internal void setScore( String score ) {
            this.m_currHit.setScore( score );
        }

        internal String getScore() {
            return this.m_currHit.getScore();
        }

        internal void setEValue( double evalue ) {
            this.m_currHit.setEValue( evalue );
        }

        internal double getEValue() {
            return this.m_currHit.getEValue();
        }

        internal void setQueryFrom( int queryFrom ) {
            this.m_currHit.setQueryFrom( queryFrom );
        }

        internal int getQueryFrom() {
            return this.m_currHit.getQueryFrom();
        }

        internal void setQueryTo( int queryTo ) {
            this.m_currHit.setQueryTo( queryTo );
        }

        internal int getQueryTo() {
            return this.m_currHit.getQueryTo();
        }

        internal void setHitFrom( int hitFrom ) {
            this.m_currHit.setHitFrom( hitFrom );
        }

        internal int getHitFrom() {
            return this.m_currHit.getHitFrom();
        }

        internal void setHitTo( int hitTo ) {
            this.m_currHit.setHitTo( hitTo );
        }

        internal int getHitTo() {
            return this.m_currHit.getHitTo();
        }

        internal void setPatternFrom( String patternFrom ) {
            this.m_currHit.setPatternFrom( patternFrom );
        }

        internal void setPatternTo( String patternTo ) {
            this.m_currHit.setPatternTo( patternTo );
        }

        internal void setQueryFrame( String queryFrame ) {
            this.m_currHit.setQueryFrame( queryFrame );
        }

        internal void setHitFrame( int hitFrame ) {
            this.m_currHit.setHitFrame( hitFrame );
        }

        internal int getHitFrame() {
            return this.m_currHit.getHitFrame();
        }

        internal void setIdentity( int identity ) {
            this.m_currHit.setIdentity( identity );
        }

        internal int getIdentity() {
            return this.m_currHit.getIdentity();
        }

        internal void setPositive( int positive ) {
            this.m_currHit.setPositive( positive );
        }

        internal int getPositive() {
            return this.m_currHit.getPositive();
        }

        internal void setGaps( int gaps ) {
            this.m_currHit.setGaps( gaps );
        }

        internal int getGaps() {
            return this.m_currHit.getGaps();
        }

        internal void setAlignLength( int alignLength ) {
            this.m_currHit.setAlignLength( alignLength );
        }

        internal int getAlignLength() {
            return this.m_currHit.getAlignLength();
        }

        internal void setDensity( String density ) {
            this.m_currHit.setDensity( density );
        }

        internal void setQSeq( String qSeq ) {
            this.m_currHit.setQSeq( qSeq );
        }

        internal String getQSeq() {
            return this.m_currHit.getQSeq();
        }

        internal void setHSeq( String hSeq ) {
            this.m_currHit.setHSeq( hSeq );
        }

        internal String getHSeq() {
            return this.m_currHit.getHSeq();
        }

        internal void setMidLine( String midLine ) {
            this.m_currHit.setMidLine( midLine );
        }

        internal String getMidLine() {
            return this.m_currHit.getMidLine();
        }
        #endregion
		#endregion

        #region Statistics
        /// <summary>
        /// Creates the statistics object on first use and reuses it afterwards, so the seven
        /// setters below fill one shared object no matter which is called first.
        /// </summary>
        private BlastStatistics getStatistics() {
            if( m_statistics == null ) {
                m_statistics = new BlastStatistics();
            }
            return m_statistics;
        }

        /// <summary>
        /// Each statistics setter goes through getStatistics rather than the field, which is what
        /// makes the object appear on demand.
        /// </summary>
        internal void setStatisticsDbNumber( String dbNumber ) {
            this.getStatistics().setDbNumber( dbNumber );
        }

        internal void setStatisticsDbLength( String dbLength ) {
            this.getStatistics().setDbLength( dbLength );
        }

        internal void setStatisticsHspLength( String hspLength ) {
            this.getStatistics().setHspLength( hspLength );
        }

        internal void setStatisticsEffSpace( String effSpace ) {
            this.getStatistics().setEffSpace( effSpace );
        }

        internal void setStatisticsKappa( String kappa ) {
            this.getStatistics().setKappa( kappa );
        }

        internal void setStatisticsLambda( String lambda ) {
            this.getStatistics().setLambda( lambda );
        }

        internal void setStatisticsEntropy( String entropy ) {
            this.getStatistics().setEntropy( entropy );
        }

        #region Message
        /// <summary>
        /// Stored as given and printed as the last line by ToString.
        /// </summary>
        internal void setMessage( String message ) {
            this.m_message = message;
        }
        #endregion
        #endregion
		#endregion
    }
    #endregion
    
    #region BlastOutput

    /// <summary>
    /// Root of the tree and the single entry point for callers: it keeps top-level report fields,
    /// optional parameters and statistics, and a list of iterations with a cursor. A typical fill
    /// is addIteration, the iteration setters, addHit, the hit setters, addHsp, the hsp setters,
    /// repeating the inner steps for each child.
    /// </summary>
    internal class BlastOutput
    {
        private String m_program;
        private String m_version;
        private String m_reference;
        private String m_database;
        private String m_queryID;
        private String m_queryDefinition;
        private String m_queryLength;
        private String m_querySequence;


        /// <summary>
        /// Built lazily by getParameters; stays null if no setParameters method runs, and ToString
        /// then prints only an empty line in its place.
        /// </summary>
        private BlastParameters m_parameters;//Optional element

        /// <summary>
        /// Null until addIteration or setCurrentIteration runs; every iteration-, hit- and
        /// hsp-level call goes through it and throws NullReferenceException before then.
        /// </summary>
        private BlastIteration m_currIteration;
        private ArrayList m_blastIterations;

        /// <summary>
        /// Report-wide statistics, distinct from the per-iteration ones reached through the
        /// setIterationStatistics methods.
        /// </summary>
        private BlastStatistics m_statistics;

        #region Constructor
        /// <summary>
        /// Starts with no iterations and null parameters and statistics, so a bare instance prints
        /// only the labelled general fields and an empty line.
        /// </summary>
        internal BlastOutput() {
            m_currIteration = null;
            m_blastIterations = new ArrayList();
        }
        #endregion

        #region Accessors
        #region ToString
        /// <summary>
        /// Prints the general fields, then the parameters block, then each iteration in order, then
        /// the top statistics if any were set. A null m_parameters concatenates as empty text,
        /// leaving just its newline.
        /// </summary>
        public override String ToString() {
            String ifoStr = "Program: " + m_program + "\n" +
                            "Version: " + m_version + "\n" +
                            "Reference: " + m_reference + "\n" +
                            "Database: " + m_database + "\n" +
                            "Query ID: " + m_queryID + "\n" +
                            "Query Definition: " + m_queryDefinition + "\n" +
                            "Query Length: " + m_queryLength + "\n" +
                            "Query Sequence: " + m_querySequence + "\n" +
                            m_parameters + "\n";

            IEnumerator iterationEnum = m_blastIterations.GetEnumerator();
            while( iterationEnum.MoveNext() ) {
                ifoStr += iterationEnum.Current + "\n";
            }

            // The null check keeps an unset statistics block from adding anything; for parameters
            // the same case is handled by concatenation treating null as empty.
            if( m_statistics != null ) {
                ifoStr += m_statistics;
            }

            return ifoStr;
        }
        #endregion

        #region General
        internal void setProgram( String program ) {
            this.m_program = program;
        }

        internal void setVersion( String version ) {
            this.m_version = version;
        }

        internal void setReference( String reference ) {
            this.m_reference = reference;
        }

        internal void setDatabase( String database ) {
            this.m_database = database;
        }

        internal void setQueryID( String queryID ) {
            this.m_queryID = queryID;
        }

        internal void setQueryDefinition( String queryDefinition ) {
            this.m_queryDefinition = queryDefinition;
        }

        internal void setQueryLength( String queryLength ) {
            this.m_queryLength = queryLength;
        }

        /// <summary>
        /// The only top-level field with a getter; the other general fields are readable only
        /// through ToString.
        /// </summary>
        internal String getQueryLength() {
            return this.m_queryLength;
        }

        internal void setQuerySequence( String querySequence ) {
            this.m_querySequence = querySequence;
        }
        #endregion

        #region Parameters
        #region BlastParameters
        /// <summary>
        /// Creates BlastParameters on first use, so the first setParameters call of any kind makes
        /// the labelled block appear in ToString.
        /// </summary>
        private BlastParameters getParameters() {
            if( m_parameters == null ) {
                m_parameters = new BlastParameters();
            }
            return m_parameters;
        }

        internal void setParametersMatrix( String matrix ) {
            this.getParameters().setMatrix( matrix );
        }

        internal void setParametersExpect( String expect ) {
            this.getParameters().setExpect( expect );
        }

        internal void setParametersInclude( String include ) {
            this.getParameters().setInclude( include );
        }

        internal void setParametersScMatch( String sc_match ) {
            this.getParameters().setScMatch( sc_match );
        }

        internal void setParametersScMismatch( String sc_mismatch ) {
            this.getParameters().setScMismatch( sc_mismatch );
        }

        internal void setParametersGapOpen( String gap_open ) {
            this.getParameters().setGapOpen( gap_open );
        }

        internal void setParametersGapExtend( String gap_extend ) {
            this.getParameters().setGapExtend( gap_extend );
        }

        internal void setParametersFilter( String filter ) {
            this.getParameters().setFilter( filter );
        }

        internal void setParametersPattern( String pattern ) {
            this.getParameters().setPattern( pattern );
        }

        internal void setParametersEntrezQuery( String entrez_query ) {
            this.getParameters().setEntrezQuery( entrez_query );
        }
        #endregion
        #endregion

        #region Iteration
        #region BlastIteration
        /// <summary>
        /// Returns how many iterations have been added; valid indices for setCurrentIteration run
        /// from 1 to this value.
        /// </summary>
        internal int getNumOfIteration() {
            return m_blastIterations.Count;
        }

        /// <summary>
        /// One-based: with two iterations, setCurrentIteration(2) selects m_blastIterations[1].
        /// Switching iteration leaves each iteration's own hit cursor where it was, so later hit
        /// calls act on that iteration's last current hit.
        /// </summary>
        internal void setCurrentIteration( int i ) {
            this.m_currIteration = (BlastIteration)m_blastIterations[i-1];
        }

        /// <summary>
        /// Appends a new empty iteration and makes it current; hit calls then throw until addHit or
        /// setCurrentHit runs on it.
        /// </summary>
        internal void addIteration() {
            this.m_currIteration = new BlastIteration();
            m_blastIterations.Add( m_currIteration );
        }
        #endregion

        /// <summary>
        /// These setters write to the current iteration, not to the top-level query fields with the
        /// same names.
        /// </summary>
        internal void setIterationNumber( String iterationNumber ) {
            this.m_currIteration.setIterationNumber( iterationNumber );
        }

        internal void setIterationQueryID( String queryID ) {
            this.m_currIteration.setQueryID( queryID );
        }

        internal void setIterationQueryDefinition( String queryDefinition ) {
            this.m_currIteration.setQueryDefinition( queryDefinition );
        }

        internal void setIterationQueryLength( String queryLength ) {
            this.m_currIteration.setQueryLength( queryLength );
        }

        #region BlastHit

        /// <summary>
        /// From here the hit methods forward to the current iteration, which forwards again to its
        /// current hit.
        /// </summary>
        internal void setIterationMessage( String message ) {
            this.m_currIteration.setMessage( message );
        }

        internal int getNumOfHits() {
            return this.m_currIteration.getNumOfHits();
        }

        internal void setCurrentHit( int i ) {
            this.m_currIteration.setCurrentHit( i );
        }

        internal void addHit() {
            this.m_currIteration.addHit();
        }

        internal void setHitNum( String hitNum ) {
            this.m_currIteration.setHitNum( hitNum );
        }

        internal void setHitID( String hitID ) {
            this.m_currIteration.setHitID( hitID );
        }

        internal String getHitID() {
            return this.m_currIteration.getHitID();
        }

        internal void setHitDef( String hitDef ) {
            this.m_currIteration.setHitDef( hitDef );
        }

        internal String getHitDef() {
            return this.m_currIteration.getHitDef();
        }

        internal void setHitAccession( String hitAccession ) {
            this.m_currIteration.setHitAccession( hitAccession );
        }

        internal void setHitLength( String hitLength ) {
            this.m_currIteration.setHitLength( hitLength );
        }

        internal String getHitLength() {
            return this.m_currIteration.getHitLength();
        }
        #endregion

        #region BlastHsp
        /// <summary>
        /// Counts entries of the current hit within the current iteration.
        /// </summary>
        internal int getNumOfHsps() {
            return this.m_currIteration.getNumOfHsps();
        }

        internal void setCurrentHsp( int i ) {
            this.m_currIteration.setCurrentHsp( i );
        }

        internal void addHsp() {
            this.m_currIteration.addHsp();
        }

        /// <summary>
        /// Each hsp method below crosses three cursors: iteration, hit, then hsp. Example: after
        /// addIteration, addHit, addHsp, addHsp, setBitScore writes to the second entry; calling
        /// setCurrentHsp(1) first would make it write to the first one.
        /// </summary>
        internal void setHspNum( String hspNum ) {
            this.m_currIteration.setHspNum( hspNum );
        }

        internal void setBitScore( double bitScore ) {
            this.m_currIteration.setBitScore( bitScore );
        }

        internal double getBitScore() {
            return this.m_currIteration.getBitScore();
        }

        internal void setScore( String score ) {
            this.m_currIteration.setScore( score );
        }

        internal String getScore() {
            return this.m_currIteration.getScore();
        }

        internal void setEValue( double evalue ) {
            this.m_currIteration.setEValue( evalue );
        }

        internal double getEValue() {
            return this.m_currIteration.getEValue();
        }

        internal void setQueryFrom( int queryFrom ) {
            this.m_currIteration.setQueryFrom( queryFrom );
        }

        internal int getQueryFrom() {
            return this.m_currIteration.getQueryFrom();
        }

        internal void setQueryTo( int queryTo ) {
            this.m_currIteration.setQueryTo( queryTo );
        }

        internal int getQueryTo() {
            return this.m_currIteration.getQueryTo();
        }

        internal void setHitFrom( int hitFrom ) {
            this.m_currIteration.setHitFrom( hitFrom );
        }

        internal int getHitFrom() {
            return this.m_currIteration.getHitFrom();
        }

        internal void setHitTo( int hitTo ) {
            this.m_currIteration.setHitTo( hitTo );
        }

        internal int getHitTo() {
            return this.m_currIteration.getHitTo();
        }

        internal void setPatternFrom( String patternFrom ) {
            this.m_currIteration.setPatternFrom( patternFrom );
        }

        internal void setPatternTo( String patternTo ) {
            this.m_currIteration.setPatternTo( patternTo );
        }

        internal void setQueryFrame( String queryFrame ) {
            this.m_currIteration.setQueryFrame( queryFrame );
        }

        internal void setHitFrame( int hitFrame ) {
            this.m_currIteration.setHitFrame( hitFrame );
        }

        internal int getHitFrame() {
            return this.m_currIteration.getHitFrame();
        }

        internal void setIdentity( int identity ) {
            this.m_currIteration.setIdentity( identity );
        }

        internal int getIdentity() {
            return this.m_currIteration.getIdentity();
        }

        internal void setPositive( int positive ) {
            this.m_currIteration.setPositive( positive );
        }

        internal int getPositive() {
            return this.m_currIteration.getPositive();
        }

        internal void setGaps( int gaps ) {
            this.m_currIteration.setGaps( gaps );
        }

        internal int getGaps() {
            return this.m_currIteration.getGaps();
        }

        internal void setAlignLength( int alignLength ) {
            this.m_currIteration.setAlignLength( alignLength );
        }

        internal int getAlignLength() {
            return this.m_currIteration.getAlignLength();
        }

        internal void setDensity( String density ) {
            this.m_currIteration.setDensity( density );
        }

        internal void setQSeq( String qSeq ) {
            this.m_currIteration.setQSeq( qSeq );
        }

        internal String getQSeq() {
            return this.m_currIteration.getQSeq();
        }

        internal void setHSeq( String hSeq ) {
            this.m_currIteration.setHSeq( hSeq );
        }

        internal String getHSeq() {
            return this.m_currIteration.getHSeq();
        }

        internal void setMidLine( String midLine ) {
            this.m_currIteration.setMidLine( midLine );
        }

        internal String getMidLine() {
            return this.m_currIteration.getMidLine();
        }
        #endregion

        #region Statistics
        /// <summary>
        /// These fill the current iteration's own statistics object, which that iteration creates
        /// on the first such call.
        /// </summary>
        internal void setIterationStatisticsDbNumber( String dbNumber ) {
            this.m_currIteration.setStatisticsDbNumber( dbNumber );
        }

        internal void setIterationStatisticsDbLength( String dbLength ) {
            this.m_currIteration.setStatisticsDbLength( dbLength );
        }

        internal void setIterationStatisticsHspLength( String hspLength ) {
            this.m_currIteration.setStatisticsHspLength( hspLength );
        }

        internal void setIterationStatisticsEffSpace( String effSpace ) {
            this.m_currIteration.setStatisticsEffSpace( effSpace );
        }

        internal void setIterationStatisticsKappa( String kappa ) {
            this.m_currIteration.setStatisticsKappa( kappa );
        }

        internal void setIterationStatisticsLambda( String lambda ) {
            this.m_currIteration.setStatisticsLambda( lambda );
        }

        internal void setIterationStatisticsEntropy( String entropy ) {
            this.m_currIteration.setStatisticsEntropy( entropy );
        }
        #endregion
        #endregion

        #region Statistics in main section
        /// <summary>
        /// Same lazy creation as in BlastIteration, but for the report-wide statistics that
        /// ToString prints after all iterations.
        /// </summary>
        private BlastStatistics getStatistics() {
               if( m_statistics == null ) {
                   m_statistics = new BlastStatistics();
               }
               return m_statistics;
        }

        /// <summary>
        /// These top-level setters never touch any iteration, so they work before addIteration has
        /// been called.
        /// </summary>
        internal void setStatisticsDbNumber( String dbNumber ) {
            this.getStatistics().setDbNumber( dbNumber );
        }

        internal void setStatisticsDbLength( String dbLength ) {
            this.getStatistics().setDbLength( dbLength );
        }

        internal void setStatisticsHspLength( String hspLength ) {
            this.getStatistics().setHspLength( hspLength );
        }

        internal void setStatisticsEffSpace( String effSpace ) {
            this.getStatistics().setEffSpace( effSpace );
        }

        internal void setStatisticsKappa( String kappa ) {
            this.getStatistics().setKappa( kappa );
        }

        internal void setStatisticsLambda( String lambda ) {
            this.getStatistics().setLambda( lambda );
        }

        internal void setStatisticsEntropy( String entropy ) {
            this.getStatistics().setEntropy( entropy );
        }
        #endregion
        #endregion
    }
    #endregion
    
	#region BlastParameters
	
	/// <summary>
	/// Holds run settings as the strings given; none is checked or converted, and none has a
	/// getter, so they are read back only through ToString.
	/// </summary>
	internal class BlastParameters
	{
        private String m_matrix;
        private String m_expect;
        private String m_include;
        private String m_sc_match;
        private String m_sc_mismatch;
        private String m_gap_open;
        private String m_gap_extend;
        private String m_filter;
        private String m_pattern;
        private String m_entrez_query;
		
        #region Constructor
        /// <summary>
        /// Starts with every setting null, so ToString shows bare labels until the setters run.
        /// </summary>
        internal BlastParameters()
		{
		}
        #endregion

        #region Accessors
        internal void setMatrix( String matrix ) {
            this.m_matrix = matrix;
        }

        internal void setExpect( String expect ) {
            this.m_expect = expect;
        }

        internal void setInclude( String include ) {
            this.m_include = include;
        }

        internal void setScMatch( String sc_match ) {
            this.m_sc_match = sc_match;
        }

        internal void setScMismatch( String sc_mismatch ) {
            this.m_sc_mismatch = sc_mismatch;
        }

        internal void setGapOpen( String gap_open ) {
            this.m_gap_open = gap_open;
        }

        internal void setGapExtend( String gap_extend ) {
            this.m_gap_extend = gap_extend;
        }

        internal void setFilter( String filter ) {
            this.m_filter = filter;
        }

        internal void setPattern( String pattern ) {
            this.m_pattern = pattern;
        }

        internal void setEntrezQuery( String entrez_query ) {
            this.m_entrez_query = entrez_query;
        }
        #endregion

        /// <summary>
        /// Prints each setting on its own labelled line; an unset one shows its label followed by
        /// nothing, and the last line has no trailing newline.
        /// </summary>
        public override String ToString() {
            String ifoStr = "Parameters Matrix: " + m_matrix + "\n" +
                            "Parameters Expect: " + m_expect + "\n" +
                            "Parameters Include: " + m_include + "\n" +
                            "Parameters SC Match: " + m_sc_match + "\n" +
                            "Parameters SC Mismatch: " + m_sc_mismatch + "\n" +
                            "Parameters Gap Open: " + m_gap_open + "\n" +
                            "Parameters Gap Extend: " + m_gap_extend + "\n" +
                            "Parameters Filter: " + m_filter + "\n" +
                            "Parameters Pattern: " + m_pattern + "\n" +
                            "Parameters Entrez Query: " + m_entrez_query;
            return ifoStr;
        }

    }
    #endregion
    
	#region BlastStatistics
	
	/// <summary>
	/// Holds seven statistic values as strings; used both at the top level and inside each
	/// iteration, with one instance per owner.
	/// </summary>
	internal class BlastStatistics
	{
        private String m_dbNumber;
        private String m_dbLength;
        private String m_hspLength;
        private String m_effSpace;
        private String m_kappa;
        private String m_lambda;
        private String m_entropy;
		
        #region Constructor
        /// <summary>
        /// Starts with every field null; the owners create it only when a value is about to be
        /// stored.
        /// </summary>
        internal BlastStatistics()
		{
		}
        #endregion

        #region Accessors
        internal void setDbNumber( String dbNumber ) {
            this.m_dbNumber = dbNumber;
        }

        internal void setDbLength( String dbLength ) {
            this.m_dbLength = dbLength;
        }

        internal void setHspLength( String hspLength ) {
            this.m_hspLength = hspLength;
        }

        internal void setEffSpace( String effSpace ) {
            this.m_effSpace = effSpace;
        }

        internal void setKappa( String kappa ) {
            this.m_kappa = kappa;
        }

        internal void setLambda( String lambda ) {
            this.m_lambda = lambda;
        }

        internal void setEntropy( String entropy ) {
            this.m_entropy = entropy;
        }
        #endregion

        /// <summary>
        /// Labelled lines in field order with no trailing newline; the owner's ToString decides
        /// what follows.
        /// </summary>
        public override String ToString() {
            String ifoStr = "Number of Sequences: " + m_dbNumber + "\n" +
                            "DB Length: " + m_dbLength + "\n" +
                            "Hsp Length: " + m_hspLength + "\n" +
                            "Effective Space: " + m_effSpace + "\n" +
                            "Kappa: " + m_kappa + "\n" +
                            "Lambda: " + m_lambda + "\n" +
                            "Entropy: " + m_entropy; 
            return ifoStr;
        }

    }
    #endregion

} // END -- of namespace xmlBlastOutput
