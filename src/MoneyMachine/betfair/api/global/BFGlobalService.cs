namespace MoneyMachine.betfair.api.@global
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;

	/// <summary>
	/// SOAP proxy of the Betfair global service, in the generated style of GlobalBetfairAPI.cs;
	/// it holds the login alone, the one call that BetfairAPI makes of this service.
	/// </summary>
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[WebServiceBindingAttribute(Name="BFGlobalService", Namespace="urn:betfair:global")]
	public partial class BFGlobalService : SoapHttpClientProtocol
	{
		public BFGlobalService(string url)
		{
			this.Url = url;
		}

		[SoapDocumentMethodAttribute("login", RequestNamespace="urn:betfair:global", ResponseNamespace="urn:betfair:global", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("Result")]
		public LoginResp login(LoginReq request)
		{
			object[] results = this.Invoke("login", new object[] { request });
			return ((LoginResp)(results[0]));
		}
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:global")]
	public partial class LoginReq
	{
		public string username;
		public string password;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:global")]
	public partial class LoginResp
	{
		public APIResponseHeader header;
		public string errorCode;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:global")]
	public partial class APIResponseHeader
	{
		public string errorCode;
		public string sessionToken;
	}
}
