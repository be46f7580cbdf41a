// Stand-in for the GET server: the configuration service (ConfService.asmx), in its own namespace, with the web
// methods the client's ConfServiceProxy calls: the business dictionary of the data file and its hash, property
// descriptions, and translation updates (the stand-in serves none).
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.BusinessLayer.Dictionary;

namespace GETServer
{
    [WebService(Namespace = "http://GET.messaging.example/"), WebServiceBinding(Name = "ConfServiceSoap", ConformsTo = WsiProfiles.None)]
    public class ConfService : Service
    {
        [WebMethod] public string GetVersion() { return Store.Version; }

        [WebMethod] public DataResponse<StringContent> GetBusinessDictionaryHash_v2(string cidstring) { return Ok(new StringContent(Store.DictionaryHash)); }

        [WebMethod] public BODictionary GetBusinessDictionary_v2(string cidstring) { return Store.Dictionary; }

        // translations: the stand-in has none to offer, so the client's own files stay current
        [WebMethod] public bool HasBOTranslationUpdate(string langCode, string localChecksum) { return false; }
        [WebMethod] public bool HasBOTTTranslationUpdate(string langCode, string localChecksum) { return false; }
        [WebMethod] public string GetBOTranslationLocation(string langCode) { return null; }
        [WebMethod] public string GetBOTTTranslationLocation(string langCode) { return null; }
        [WebMethod] public bool HasTranslationFileUpdate(string fileName, string localDateStr, string localChecksum) { return false; }
        [WebMethod] public string GetTranslationFileUpdateLocation(string fileName) { return null; }

        /// <summary>A description per property of the dictionary: its entity or relation and its name.</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<DescriptionPair>> GetPropertyDescriptions(string cidstr, string langCode)
        {
            return List(Store.Dictionary.Entities.Values.Cast<BODef>().Concat(Store.Dictionary.Relations.Values)
                .SelectMany(d => d.Properties.Values.Select(p => new DescriptionPair(d.Name, p.Name, d.Name + " " + p.Name))));
        }

        /// <summary>The HTML descriptions of the alert properties that the data file gives (in English, the language the
        /// client's translations ship in).</summary>
        [WebMethod]
        public DataResponse<ArrayContainer<DescriptionPair>> GetHtmlAlertPropertyDescriptions(string cidstr, string langCode)
        {
            return List(string.Equals(langCode, "en", System.StringComparison.OrdinalIgnoreCase) ? Store.AlertDescriptions : new List<DescriptionPair>());
        }
    }
}
