/*
 * Reads a patient's person link from the Patients table, and writes a patient together with its
 * person and all its claims. Posting validates first, then inserts the person, then the Patients
 * row, then passes the new patient ID to DbClaim.Post, with every write sharing one DbCtx. The
 * public Post creates that context and commits it only after the whole chain returns.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Calvirix.Hipaa.Data;
using Calvirix.Hipaa.Data.H837;
using Calvirix.Hipaa.App.DbDAL;

namespace Calvirix.Hipaa.App.HipaaDataDb.H837
{ 
    public class DbPatient
    {
        /// <summary>
        /// Filled only by RetrieveById, from the PersonID and Created columns of the matching
        /// Patients row.
        /// </summary>
        public int PersonID { get; set; }
        public DateTime? Created { get; set; }

        /// <summary>
        /// Opens its own connection outside any DbCtx and returns null when no row matches. Only
        /// the first row read is used, and Created is converted through Util.C2DateTime.
        /// </summary>
        public static DbPatient RetrieveById(string ConnectionString, int ID)
        {
            DbPatient patient = null;

            string sql = "Select * From Patients where ID=" + ID.ToString();

            using (SqlConnection conn = new SqlConnection(ConnectionString))
            {
                conn.Open();

                SqlCommand command = new SqlCommand(sql, conn);
                using (SqlDataReader results = command.ExecuteReader())
                {
                    if (results.HasRows)
                    {
                        if (results.Read())
                        {
                            patient = new DbPatient();
                            patient.PersonID = (int)results["PersonID"];
                            patient.Created = Util.C2DateTime(results["Created"]);
                        }
                    }
                }
            }

            return patient;
        }

        /// <summary>
        /// Posts the patient with all its claims in one transaction and returns the new Patients
        /// ID; a failure anywhere rolls the whole patient back.
        /// </summary>
        public static int Post(string ConnectionString, int SubscriberID, Patient patient)
        {
            using (DbCtx ctx = new DbCtx(ConnectionString))
            {
                int ID = Post(SubscriberID, patient, ctx);
                // Commit is reached only when the inner Post returns; if it throws, Commit is
                // skipped and the context is disposed uncommitted.
                ctx.Commit();
                return ID;
            }
        }

        internal static int Post(int SubscriberID, Patient patient, DbCtx ctx)
        {
            // Validation runs before any insert, so a rejected patient writes no rows at all.
            Validate(patient);

            // The person is posted first because its returned ID goes into the Patients row.
            int? PersonID = DbPerson.Post(patient.Person, ctx);
            List<DbField> fields = new List<DbField>();

            fields.Add(new DbField("SubscriberID", SubscriberID, System.Data.SqlDbType.Int, true));
            fields.Add(new DbField("PersonID", PersonID, System.Data.SqlDbType.Int, true));
            fields.Add(new DbField("RelationshipCode", patient.RelationshipCode, System.Data.SqlDbType.VarChar, true));
            fields.Add(new DbField("DOD", patient.DOD, System.Data.SqlDbType.DateTime, true));
            fields.Add(new DbField("Pregnant", patient.Pregnant, System.Data.SqlDbType.Char, true));
            fields.Add(new DbField("Weight", patient.Weight, System.Data.SqlDbType.Decimal, true));
            fields.Add(new DbField("CasualtyClaimNo", patient.CasualtyClaimNo, System.Data.SqlDbType.VarChar, true));
            // The casualty contact is stored as its ToString text; when it is null, the column is
            // left out of the insert rather than sent as null.
            if (patient.CasualtyClaimContact != null)
                fields.Add(new DbField("CasualtyClaimContact", patient.CasualtyClaimContact.ToString(), System.Data.SqlDbType.VarChar, true));

            int ID = DAL.Insert("Patients", fields, ctx);
            // Claims are posted only after the Patients insert, since its returned ID becomes each
            // claim's PatientID.
            DbClaim.Post(ID, patient.Claims, ctx);
            return ID;
        }

        private static void Validate(Patient patient)
        {
            DbValidate.USPerson(patient.Person);
            // Pregnant may be null or at most one character: "Y" passes, while "YES" throws with
            // the bad value in the message.
            if (patient.Pregnant != null && patient.Pregnant.Length > 1) throw new Exception("Invalid patient pregnant code:" + patient.Pregnant);
        }


    }
}
