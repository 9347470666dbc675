/*
 * Finds the value of a contact's first communication entry of a given type, or returns an empty
 * string when none matches.
 */
using Torrilix.Utilities;
using Torrilix.Utilities.VCS.SCE;
using System.Windows.Forms;
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using dorbeLio;
using dorviMex.Languages;

namespace dorviMex.Libraries {
    public static class Functions {
        public static string GetContactCommunicationValue(sceContact Contact, sceComTypes Type) {
            foreach (sceCommunication Com in Contact.Communications) {
                if (Com.Type == Type)
                    return Com.Value;
            }

            // Reached when no entry has the type or the list is empty, so callers get an empty
            // string rather than null.
            return "";
        }
    }
}
