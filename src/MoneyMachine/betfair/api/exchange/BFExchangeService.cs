namespace MoneyMachine.betfair.api.exchange
{
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;

	/// <summary>
	/// SOAP proxy of the Betfair exchange service, in the generated style of the global service;
	/// it holds the three calls that BetfairAPI makes.
	/// </summary>
	[GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
	[DebuggerStepThroughAttribute()]
	[DesignerCategoryAttribute("code")]
	[WebServiceBindingAttribute(Name="BFExchangeService", Namespace="urn:betfair:exchange")]
	public partial class BFExchangeService : SoapHttpClientProtocol
	{
		public BFExchangeService(string url)
		{
			this.Url = url;
		}

		[SoapDocumentMethodAttribute("getAllMarkets", RequestNamespace="urn:betfair:exchange", ResponseNamespace="urn:betfair:exchange", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("Result")]
		public GetAllMarketsResp getAllMarkets(GetAllMarketsReq request)
		{
			object[] results = this.Invoke("getAllMarkets", new object[] { request });
			return ((GetAllMarketsResp)(results[0]));
		}

		[SoapDocumentMethodAttribute("getMarket", RequestNamespace="urn:betfair:exchange", ResponseNamespace="urn:betfair:exchange", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("Result")]
		public GetMarketResp getMarket(GetMarketReq request)
		{
			object[] results = this.Invoke("getMarket", new object[] { request });
			return ((GetMarketResp)(results[0]));
		}

		[SoapDocumentMethodAttribute("getMarketPricesCompressed", RequestNamespace="urn:betfair:exchange", ResponseNamespace="urn:betfair:exchange", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
		[return: XmlElementAttribute("Result")]
		public GetMarketPricesCompressedResp getMarketPricesCompressed(GetMarketPricesCompressedReq request)
		{
			object[] results = this.Invoke("getMarketPricesCompressed", new object[] { request });
			return ((GetMarketPricesCompressedResp)(results[0]));
		}
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class APIRequestHeader
	{
		public string sessionToken;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class APIResponseHeader
	{
		public string errorCode;
		public string sessionToken;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class GetAllMarketsReq
	{
		public APIRequestHeader header;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class GetAllMarketsResp
	{
		public APIResponseHeader header;
		public string errorCode;
		public string marketData;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class GetMarketReq
	{
		public APIRequestHeader header;
		public int marketId;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class GetMarketResp
	{
		public APIResponseHeader header;
		public string errorCode;
		public Market market;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class Market
	{
		[XmlArrayItemAttribute("Runner")]
		public Runner[] runners;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class Runner
	{
		public int selectionId;
		public string name;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class GetMarketPricesCompressedReq
	{
		public APIRequestHeader header;
		public int marketId;
	}

	[GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
	[XmlTypeAttribute(Namespace="urn:betfair:exchange")]
	public partial class GetMarketPricesCompressedResp
	{
		public APIResponseHeader header;
		public string errorCode;
		public string marketPrices;
	}
}
