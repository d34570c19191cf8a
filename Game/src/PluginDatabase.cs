using System.Collections;

public class IAPKeys
{
	public enum ProductKeys
	{
		ProductIAPKey1, ProductIAPKey2, ProductIAPKey3, ProductIAPKey4, ProductIAPKey5,
		ProductIAPKey6, ProductIAPKey7, ProductIAPKey8, ProductIAPKey9
	}
}

public class ProductDefinition
{
	public string ProductKey;

	public ProductDefinition(string productKey)
	{
		ProductKey = productKey;
	}
}

public class TwitterData
{
	public string ConsumerKey = string.Empty;
	public string ConsumerSecret = string.Empty;
}

/// <summary>
/// The plug-ins' settings: ad mediators, the mediation URL, Twitter and the store's products.
/// Keys and secrets are not part of this code and stay empty.
/// </summary>
public class PluginDatabase
{
	private static PluginDatabase s_instance;

	public static PluginDatabase Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new PluginDatabase();
			}
			return s_instance;
		}
	}

	// Products 1 to 8 are the cash bundles, 9 the full version.
	private ProductDefinition[] m_products = new ProductDefinition[]
	{
		new ProductDefinition("cash_bundle_1"), new ProductDefinition("cash_bundle_2"), new ProductDefinition("cash_bundle_3"),
		new ProductDefinition("cash_bundle_4"), new ProductDefinition("cash_bundle_5"), new ProductDefinition("cash_bundle_6"),
		new ProductDefinition("cash_bundle_7"), new ProductDefinition("cash_bundle_8"), new ProductDefinition("full_version")
	};

	public Hashtable AdMobDataHashtable = new Hashtable();
	public Hashtable FyberDataHashtable = new Hashtable();
	public Hashtable MoPubDataHashtable = new Hashtable();
	public Hashtable AmazonDataHashtable = new Hashtable();
	public string MediationURL = string.Empty;
	public TwitterData Twitter = new TwitterData();

	public ProductDefinition GetProductDefinition(IAPKeys.ProductKeys key)
	{
		return m_products[(int)key];
	}
}
