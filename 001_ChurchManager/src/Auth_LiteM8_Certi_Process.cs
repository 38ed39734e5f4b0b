/*
 * Converts a certification record between an in-memory Auth_LiteM8_Certification and a pair of
 * AES-encrypted XML strings. _init_decoding_obj decrypts up to two stored values with the customer
 * ID as key, or a fixed fallback key when the ID is blank, deserializes them and copies the first
 * record's fields into auth_Info. _init_Encoding_obj serializes a copy of auth_Info and an empty
 * record and encrypts each with a key taken from auth_Info.u_id. A value written by encoding
 * decodes again only when the customer ID given to decoding matches that u_id, or when both are
 * blank.
 */
namespace ChurchManager
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Xml.Serialization;

    public class Auth_LiteM8_Certi_Process
    {
        /// <summary>
        /// Each decode call replaces this public field with a new object, so references taken
        /// earlier keep the old data.
        /// </summary>
        public Auth_LiteM8_Certification auth_Info;

        public Auth_LiteM8_Certi_Process()
        {
            this.auth_Info = new Auth_LiteM8_Certification();
        }

        /// <summary>
        /// The arguments may be database column values. Null, DBNull or whitespace-only input skips
        /// decryption for that slot. Both branches add one to num, so every normal return gives 1.
        /// Exceptions from AES_Decrypt128 are not caught here and reach the caller.
        /// </summary>
        public int _init_decoding_obj(string argCustomerID, object argB1, object argB2)
        {
            int num = 0;
            this.auth_Info = new Auth_LiteM8_Certification();
            string s = argCustomerID;
            if (string.IsNullOrWhiteSpace(s))
            {
                s = "YOUR_DEFAULT_CERT_KEY";
            }
            string str2 = null;
            string userData = null;
            if (((argB1 != null) && (argB1 != DBNull.Value)) && !string.IsNullOrWhiteSpace(argB1.ToString()))
            {
                str2 = CommUtility.AES_Decrypt128(argB1.ToString(), s);
            }
            if (((argB2 != null) && (argB2 != DBNull.Value)) && !string.IsNullOrWhiteSpace(argB2.ToString()))
            {
                userData = CommUtility.AES_Decrypt128(argB2.ToString(), s);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(Auth_LiteM8_Certification));
            Auth_LiteM8_Certification certification = null;
            // If decryption gives blank text, certification stays null, and auth_Info stays the
            // fresh default object created at the start of the call.
            if ((str2 != null) && !string.IsNullOrWhiteSpace(str2))
            {
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(str2)))
                {
                    certification = new Auth_LiteM8_Certification();
                    // Malformed XML is logged to a text file and replaced with an empty record, so
                    // auth_Info gets default field values instead of the call failing.
                    try
                    {
                        certification = (Auth_LiteM8_Certification) serializer.Deserialize(stream);
                    }
                    catch (Exception exception)
                    {
                        certification = new Auth_LiteM8_Certification();
                        File.AppendAllText("c:\\cms_error.txt", "\n\\n오류 M8 172.." + exception.Message);
                    }
                }
            }
            if (userData != null)
            {
                using (MemoryStream stream2 = new MemoryStream(Encoding.UTF8.GetBytes(userData)))
                {
                    Auth_LiteM8_Certification certification2 = new Auth_LiteM8_Certification();
                    try
                    {
                        certification2 = (Auth_LiteM8_Certification) serializer.Deserialize(stream2);
                    }
                    catch (Exception exception2)
                    {
                        certification2 = new Auth_LiteM8_Certification();
                        File.AppendAllText("c:\\cms_error.txt", "\n\\n오류 M8 179.." + exception2.Message);
                    }
                }
            }
            if (certification != null)
            {
                this.auth_Info.u_id = certification.u_uid;
                this.auth_Info.p_code = certification.p_code;
                this.auth_Info.p_num = certification.p_num;
                this.auth_Info.p_denied = certification.p_denied;
                this.auth_Info.p_ex_date_s = certification.p_ex_date_s;
                this.auth_Info.p_ex_date_e = certification.p_ex_date_e;
                this.auth_Info.s_res_date = certification.s_res_date;
                this.auth_Info.u_id = certification.u_id;
                this.auth_Info.u_pc = certification.u_pc;
                this.auth_Info.u_uid = certification.u_uid;
                this.auth_Info.u_sn = certification.u_sn;
                this.auth_Info.u_version_up_date = certification.u_version_up_date;
                num++;
            }
            else
            {
                certification = new Auth_LiteM8_Certification();
                new Auth_LiteM8_Certification();
                num++;
            }
            return num;
        }

        /// <summary>
        /// Returns a two-element array. An element stays null only if its serialized text is empty.
        /// Both elements use the same key, taken from u_id or the fixed fallback when that is
        /// blank.
        /// </summary>
        public string[] _init_Encoding_obj()
        {
            string s = this.auth_Info.u_id;
            if (string.IsNullOrWhiteSpace(s))
            {
                s = "YOUR_DEFAULT_CERT_KEY";
            }
            string[] strArray = new string[2];
            // Copies the fields into a new object, so serializing never touches auth_Info itself.
            Auth_LiteM8_Certification certification = new Auth_LiteM8_Certification();
            Auth_LiteM8_Certification certification2 = new Auth_LiteM8_Certification();
            certification.u_id = this.auth_Info.u_id;
            certification.p_code = this.auth_Info.p_code;
            certification.p_num = this.auth_Info.p_num;
            certification.p_denied = this.auth_Info.p_denied;
            certification.p_ex_date_s = this.auth_Info.p_ex_date_s;
            certification.p_ex_date_e = this.auth_Info.p_ex_date_e;
            certification.s_res_date = this.auth_Info.s_res_date;
            certification.u_id = this.auth_Info.u_id;
            certification.u_pc = this.auth_Info.u_pc;
            certification.u_uid = this.auth_Info.u_uid;
            certification.u_sn = this.auth_Info.u_sn;
            certification.u_version_up_date = this.auth_Info.u_version_up_date;
            XmlSerializer serializer = new XmlSerializer(typeof(Auth_LiteM8_Certification));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, certification);
                // Serialize leaves the stream position at the end. Without rewinding, ReadToEnd
                // would return "" and the slot would stay null.
                stream.Position = 0L;
                using (StreamReader reader = new StreamReader(stream))
                {
                    string str2 = reader.ReadToEnd();
                    if (str2.Length > 0)
                    {
                        strArray[0] = CommUtility.AES_Encrypt128(str2, s);
                    }
                }
            }
            using (MemoryStream stream2 = new MemoryStream())
            {
                // The second slot holds an empty record encrypted with the same key, giving the
                // same two-value shape that decoding takes as argB1 and argB2.
                serializer.Serialize(stream2, certification2);
                stream2.Position = 0L;
                using (StreamReader reader2 = new StreamReader(stream2))
                {
                    string str3 = reader2.ReadToEnd();
                    if (str3.Length > 0)
                    {
                        strArray[1] = CommUtility.AES_Encrypt128(str3, s);
                    }
                }
            }
            return strArray;
        }
    }
}
