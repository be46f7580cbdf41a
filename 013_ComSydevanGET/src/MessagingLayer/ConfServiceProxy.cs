/*
 * Acts as a SOAP-over-HTTP client for a configuration service. Each public method packs its
 * arguments into an object array, sends them through the hiding Invoke wrapper, and casts the
 * first result element to its return type. The constructor sets the URL, proxy, decompression and
 * timeout, then calls GetVersion right away. So building an instance makes a network round trip,
 * and the constructor throws if that call fails. The Version property parses the string stored by
 * that call. Invoke turns InvalidOperationException and SoapException into the two messaging
 * exception types, so callers handle those instead of the framework ones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Com.Sydevan.GET.BusinessLayer.Communication;
using Com.Sydevan.GET.BusinessLayer.Communication.Containers;
using Com.Sydevan.GET.Exceptions;

namespace Com.Sydevan.GET.MessagingLayer
{
	/// <summary>
	/// The binding name and namespace must agree with the action and namespace values repeated in
	/// each method attribute below.
	/// </summary>
	[WebServiceBinding(Name = "ConfServiceSoap", Namespace = "http://GET.messaging.example/")]
	[ToolboxItem(false)]
	internal class ConfServiceProxy
		: System.Web.Services.Protocols.SoapHttpClientProtocol
	{
		/// <summary>
		/// Raw version text returned by the service. It is set once, at the end of the constructor.
		/// </summary>
		protected string _version = null;

		public Version Version
		{
			get
			{
				try
				{
					// System.Version needs two to four dot-separated numbers: "2.1.5" parses,
					// while "2", text or null throws. Any such failure makes the property return
					// null instead of throwing.
					return new Version(_version);
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Uses no proxy and a 10-second timeout.
		/// </summary>
		public ConfServiceProxy(string url)
			: this(url, null, 10)
		{
		}
		
		/// <summary>
		/// The timeout argument is in seconds, not milliseconds.
		/// </summary>
		public ConfServiceProxy(string url, System.Net.IWebProxy proxy, int timeout = 10)
		{
			Url = url;
			Proxy = proxy;
			EnableDecompression = true;
			// The inherited Timeout is in milliseconds, so the default of 10 becomes 10000.
			this.Timeout = 1000 * timeout;
			// This call must stay last, because it relies on Url, Proxy and Timeout being set
			// above. An exception here escapes the constructor, and no instance is created.
			_version = this.GetVersion();
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetVersion",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public string GetVersion()
		{
			// With the wrapped literal style, the response element is unpacked into the results
			// array, and the return value sits at index 0.
			object[] results = Invoke("GetVersion", new object[0]);
			return ((string)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetBusinessDictionaryHash_v2",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public DataResponse<StringContent> GetBusinessDictionaryHash_v2(string cidstring)
		{
			object[] results = Invoke("GetBusinessDictionaryHash_v2", new object[] {
						cidstring});
			// A direct cast throws InvalidCastException if the deserialized object has another
			// type. The "as" casts in GetPropertyDescriptions and GetHtmlAlertPropertyDescriptions
			// give null instead.
			return ((DataResponse<StringContent>)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetBusinessDictionary_v2",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public BusinessLayer.Dictionary.BODictionary GetBusinessDictionary_v2(string cidstring)
		{
			object[] results = Invoke("GetBusinessDictionary_v2", new object[] {
						cidstring});
			return ((BusinessLayer.Dictionary.BODictionary)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/HasBOTranslationUpdate",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public bool HasBOTranslationUpdate(string langCode, string localChecksum)
		{
			// The array is matched to this method's parameters by position, so its order must
			// follow the signature: language code, then checksum.
			object[] results = Invoke("HasBOTranslationUpdate", new object[] {
						langCode,
						localChecksum});
			// Unboxing straight to bool, so a null result throws rather than reading as false.
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/HasBOTTTranslationUpdate",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public bool HasBOTTTranslationUpdate(string langCode, string localChecksum)
		{
			object[] results = Invoke("HasBOTTTranslationUpdate", new object[] {
						langCode,
						localChecksum});
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetBOTranslationLocation",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public string GetBOTranslationLocation(string langCode)
		{
			object[] results = Invoke("GetBOTranslationLocation", new object[] {
						langCode});
            return ((string)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetBOTTTranslationLocation",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public string GetBOTTTranslationLocation(string langCode)
		{
			object[] results = Invoke("GetBOTTTranslationLocation", new object[] {
						langCode});
			return ((string)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/HasTranslationFileUpdate",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public bool HasTranslationFileUpdate(string fileName, string localDateStr, string localChecksum)
		{
			// The three values go in the same order as the parameters of HasTranslationFileUpdate.
			object[] results = Invoke("HasTranslationFileUpdate", new object[] {
						fileName,
						localDateStr,
						localChecksum});
			return ((bool)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetTranslationFileUpdateLocation",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public string GetTranslationFileUpdateLocation(string fileName)
		{
			object[] results = Invoke("GetTranslationFileUpdateLocation", new object[] {
						fileName});
            return ((string)(results[0]));
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetPropertyDescriptions",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public DataResponse<ArrayContainer<BusinessLayer.Dictionary.DescriptionPair>> GetPropertyDescriptions(string cidstr, string langCode)
		{
			object[] results = Invoke("GetPropertyDescriptions", new object[] {
						cidstr,
						langCode });
            // Returns null instead of throwing when the payload is not this exact generic response
            // type.
            return results[0] as DataResponse<ArrayContainer<BusinessLayer.Dictionary.DescriptionPair>>;
		}

		[SoapDocumentMethod("http://GET.messaging.example/GetHtmlAlertPropertyDescriptions",
			RequestNamespace = "http://GET.messaging.example/",
			ResponseNamespace = "http://GET.messaging.example/",
			Use = System.Web.Services.Description.SoapBindingUse.Literal,
			ParameterStyle = SoapParameterStyle.Wrapped
		)]
		public DataResponse<ArrayContainer<BusinessLayer.Dictionary.DescriptionPair>> GetHtmlAlertPropertyDescriptions(string cidstr, string langCode)
		{
			object[] results = Invoke("GetHtmlAlertPropertyDescriptions", new object[] {
						cidstr,
						langCode});
            return results[0] as DataResponse<ArrayContainer<BusinessLayer.Dictionary.DescriptionPair>>;
		}

		/// <summary>
		/// Declared with "new" to hide the base Invoke. The calls in this class bind to it at
		/// compile time, so every service method gets the same exception mapping.
		/// </summary>
		protected new object[] Invoke(string methodName, object[] parameters)
		{
			try
			{
				return base.Invoke(methodName, parameters);
			}
			catch (InvalidOperationException e)
			{
				// InvalidOperationException from the base call is reported as a connection
				// problem.
				throw new MessagingConnectionException(e);
			}
			catch (SoapException e)
			{
				// SoapException carries a SOAP fault that the service returned, so it is reported
				// as a transfer error instead.
				throw new MessagingTransferException(e);
			}
		}
	}
}
