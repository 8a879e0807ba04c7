/*
 * Resolves one of four seasonal color types in one of three ways: from a known ID, from a known
 * name, or by tallying the color types the database links to five user appearance choices. Each
 * constructor queries the color_types or user_color_type_choices tables over an OLE DB connection
 * built from HMHelper.ConnectionString. The result is stored in the new object, which also becomes
 * the shared static instance read by ColorTypeID and ColorTypeName. The five-choice constructor
 * first rejects one warm/cool split by throwing ColorTypeException, then picks the type with the
 * most votes.
 */
using Bradanor.PrivaVio.IO;
using System;
using System.Text;
using System.Data.OleDb;
using System.Collections;
using System.Data;

namespace Bradanor.PrivaVio.Tools
{
    /// <summary>
    /// Thrown by the five-choice constructor when the choices fall into the rejected warm/cool
    /// split; it carries no message.
    /// </summary>
    public class ColorTypeException : Exception
    {
        public ColorTypeException ()
        {
        }
    }

    public class ColorTypeDefiner
    {
        /// <summary>
        /// Values are cast to and from color_type_id values read from the database, so they must
        /// match that table's IDs.
        /// </summary>
        public enum ColorType { Winter = 1, Spring = 2, Summer = 3, Autumn = 4 };
        /// <summary>
        /// Every constructor sets this before doing anything else, so it refers to the most
        /// recently constructed object, even one whose constructor threw.
        /// </summary>
        static ColorTypeDefiner instance;

        public static ColorTypeDefiner Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Returns -1 before any constructor has run; afterwards -1 or 0 means no type was
        /// resolved, with 0 coming from a failed ID or name lookup.
        /// </summary>
        public static int ColorTypeID
        {
            get
            {
                if (instance == null)
                    return -1;
                return instance.m_nColorTypeID;
            }
        }
           
        public static string ColorTypeName
        {
            get
            {
                if (instance == null)
                    return String.Empty;
                return instance.m_colTypeName;
            }
        }

        private string m_colTypeName = string.Empty;
        private int m_nColorTypeID = -1;

        /// <summary>
        /// Looks up the name for an ID; if no row matches, the fields keep their initial empty name
        /// and -1.
        /// </summary>
        public ColorTypeDefiner(int colorTypeId)
        {
            instance = this;
            try
            {
                using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
                {
                    connection.Open();
                    string query = "SELECT color_type FROM color_types WHERE color_type_id = ?";
                    using (OleDbCommand cmd = new OleDbCommand(query, connection))
                    {
                        cmd.Parameters.Add("@color_type_id", OleDbType.Integer).Value = colorTypeId;
                        object obj = cmd.ExecuteScalar();
                        if (obj != null)
                        {
                            m_colTypeName = obj.ToString();
                            m_nColorTypeID = colorTypeId;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A database failure gives ID 0, which differs from the -1 left when the query
                // simply returns no row.
                m_colTypeName = String.Empty;
                m_nColorTypeID = 0;
            }
        }

        public ColorTypeDefiner(string colorTypeName)
        {
            instance = this;
            try
            {
                using (OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
                {
                    connection.Open();
                    string query = "SELECT color_type_id FROM color_types WHERE color_type = ?";
                    using (OleDbCommand cmd = new OleDbCommand(query, connection))
                    {
                        cmd.Parameters.Add("@color_type", OleDbType.WChar).Value = colorTypeName;
                        object obj = cmd.ExecuteScalar();
                        if (obj != null)
                        {
                            m_colTypeName = colorTypeName;
                            // The unboxing cast needs the column to come back as a 32-bit integer;
                            // any other type throws and lands in the catch, giving ID 0.
                            m_nColorTypeID = (int)obj;
                        }
                    }
                }
            }
            catch (Exception)
            {
                m_colTypeName = String.Empty;
                m_nColorTypeID = 0;
            }
        }


        /// <summary>
        /// Each choice is a user_parameter_value_id. The hair choice may be null and is then
        /// skipped. Any other null choice returns at once with no type (-1) and no database access.
        /// </summary>
        public ColorTypeDefiner (object hair_color_choice, object skin_color_choice, object eye_color_choice, object lips_color_choice,
            object sunburn_type_choice)
        {
            instance = this;
            if (skin_color_choice == null || eye_color_choice == null || lips_color_choice == null || sunburn_type_choice == null)
            {
                m_colTypeName = String.Empty;
                m_nColorTypeID = -1;
                return;
            }
            OleDbConnection connection = null;
            // A default of 0 names no enum member, so IsWarm treats a skipped or failed lookup as
            // not warm.
            object hairTypeID = 0,
                skinTypeID = 0,
                eyesTypeID = 0,
                sunburnTypeID = 0,
                lipsTypeID = 0;
            try
            {
                connection = new OleDbConnection(HMHelper.ConnectionString);
                connection.Open();
                string query = "SELECT color_type_id FROM user_color_type_choices WHERE user_parameter_value_id = ?";
                using (OleDbCommand cmd = new OleDbCommand(query, connection))
                {
                    OleDbParameter param = new OleDbParameter("@user_parameter_value_id", OleDbType.Integer);
                    param.Value = hair_color_choice;
                    cmd.Parameters.Add(param);
                    // One command is reused with its single parameter reassigned, and
                    // ExecuteScalar keeps only the first matching row's color_type_id for each
                    // choice.
                    if (hair_color_choice != null)
                        hairTypeID = cmd.ExecuteScalar();
                    if (skin_color_choice != null)
                    {
                        param.Value = skin_color_choice;
                        skinTypeID = cmd.ExecuteScalar();
                    }
                    if (eye_color_choice != null)
                    {
                        param.Value = eye_color_choice;
                        eyesTypeID = cmd.ExecuteScalar();
                    }
                    if (sunburn_type_choice != null)
                    {
                        param.Value = sunburn_type_choice;
                        sunburnTypeID = cmd.ExecuteScalar();
                    }
                    if (lips_color_choice != null)
                    {
                        param.Value = lips_color_choice;
                        lipsTypeID = cmd.ExecuteScalar();
                    }
                }
            }
            catch (Exception)
            {
                // A failure here leaves the ID fields as they were and any IDs not yet read at 0,
                // and the code below still runs.
                m_colTypeName = String.Empty;
            }
            try
            {
            // Rejects the two fully split patterns: hair and skin warm while eyes, sunburn and
            // lips are not, or the reverse. For example, hair Autumn, skin Spring, eyes Winter,
            // sunburn Summer and lips Winter throws.
            if ( (IsWarm (hairTypeID) && IsWarm (skinTypeID) && !IsWarm (eyesTypeID)
                && !IsWarm (sunburnTypeID) && !IsWarm (lipsTypeID)
                ||
                (!IsWarm(hairTypeID) && !IsWarm (skinTypeID) && IsWarm(eyesTypeID)
                && IsWarm(sunburnTypeID) && IsWarm (lipsTypeID)) ) )
            {
                m_colTypeName = String.Empty;
                m_nColorTypeID = -1;
                // The exception leaves the constructor after the finally block closes the
                // connection; instance still points at this object, with an empty name and ID -1.
                throw new ColorTypeException ();
            }
            // Maps each ColorType to its vote count. Unlike the scalar check above, every matching
            // row of every non-null choice adds a vote, and IDs outside the enum are ignored.
            Hashtable choicesCount = new Hashtable ();
            CalculateColorTypesForChoice(choicesCount, connection, hair_color_choice);
            CalculateColorTypesForChoice(choicesCount, connection, skin_color_choice);
            CalculateColorTypesForChoice(choicesCount, connection, eye_color_choice);
            CalculateColorTypesForChoice(choicesCount, connection, lips_color_choice);
            CalculateColorTypesForChoice(choicesCount, connection, sunburn_type_choice);
            int maxVotes = int.MinValue;
            ColorType curType = ColorType.Winter;
            // Strictly greater keeps the first maximum seen, so ties go to whichever entry the
            // Hashtable enumerates first, an order it does not specify. For example, votes of
            // Autumn 3, Winter 1 and Summer 1 select Autumn.
            foreach (DictionaryEntry entry in choicesCount)
            {
                if (Convert.ToInt32 (entry.Value) > maxVotes)
                {
                    maxVotes = (int)entry.Value;
                    curType = (ColorType) entry.Key;
                }
            }
            // maxVotes stays at int.MinValue only when no choice produced a known color type.
            if (maxVotes != int.MinValue)
            {
                using (OleDbCommand cmd = new OleDbCommand ("SELECT color_type_id, color_type, description FROM color_types WHERE color_type_id = " + Convert.ToInt32 (curType),
                    connection))
                {
                   OleDbDataReader reader = cmd.ExecuteReader ();
                   // If several rows come back, the last one read sets the fields; with none, the
                   // fields keep their earlier values.
                   while (reader.Read ())
                   {
                       m_nColorTypeID = reader.GetInt32 (0);
                       m_colTypeName = reader.GetString (1);
                   }
                }
            }
            else
            {
                m_colTypeName = String.Empty;
                m_nColorTypeID = -1;
            }
            }
            finally
            {
                // The connection is closed by hand here rather than by a using block, and this
                // close also runs when an exception is thrown above.
                if (connection != null)
                {
                    connection.Close ();
                    connection.Dispose ();
                }
            }
        }

        /// <summary>
        /// Adds one vote per row for the color types linked to one choice, and a null choice adds
        /// nothing. It uses the caller's open connection and does not close it.
        /// </summary>
        private void CalculateColorTypesForChoice (Hashtable tbl, OleDbConnection conn, object param_value_id)
        {
            if (param_value_id == null)
                return;
            string query = "SELECT color_type_id FROM user_color_type_choices WHERE user_parameter_value_id = ?";
            using (OleDbCommand cmd = new OleDbCommand (query, conn))
            {
                cmd.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = param_value_id;
                OleDbDataReader reader = cmd.ExecuteReader ();
                while (reader.Read ())
                {
                    int colorTypeID = reader.GetInt32 (0);
                    if (!Enum.IsDefined (typeof (ColorType), colorTypeID))
                        continue;
                    if (tbl.Contains ((ColorType) colorTypeID))
                    {
                        tbl[(ColorType)colorTypeID] = Convert.ToInt32(tbl[(ColorType)colorTypeID]) + 1;
                    }
                    else
                    {
                        tbl[(ColorType)colorTypeID] = 1;
                    }
                }
                reader.Close ();
            }
        }

        /// <summary>
        /// Spring and Autumn count as warm; Winter and Summer do not.
        /// </summary>
        public bool IsWarm(ColorTypeDefiner.ColorType ct)
        {
            return ct == ColorTypeDefiner.ColorType.Spring || ct == ColorTypeDefiner.ColorType.Autumn;
        }

        public bool IsWarm (object ct)
        {
            // Guards the cast: null, or a value naming no enum member (such as the default 0),
            // counts as not warm.
            return ct != null && Enum.IsDefined (typeof (ColorType), ct) && IsWarm ((ColorType) ct);
        }
    }
}
