/*
 * Replaces the materials of an instantiated track model with per-call copies whose textures come
 * from a quality subfolder under Textures/Tracks, chosen by the device class. ApplyTrackQuality
 * visits each active renderer under the root and compares its shared material's name with the
 * track's common texture names. A matching material is copied once into a 16-slot local cache and
 * filled with main, blend, lightmap and cubemap textures through Resources.Load. A renderer with
 * no common match is passed to the sky handler and then to the track-specific handler, and both
 * use the same cache. Quality comes from flat tables of 15 device-class columns per row, so
 * CONST.DEVICE_CLASS and the track number together bound every index.
 */
using UnityEngine;

/// <summary>
/// Applies device dependent texture quality to track models
/// </summary>
public class TRACKS_QUALITY
{
	/// <summary>
	/// The prefix formats the track number to two digits, so track 3 gives "track03_" and track 12
	/// gives "track12_". Suffix entry n names the common texture whose enum value is n. Its 15
	/// entries match the 15 passes of the loop in ApplyTrackQuality, and the last four are empty,
	/// so those passes are skipped and their cache slots stay free. The sky format gives
	/// "sky_03_material" for track 3. The lightmap, specular and cubemap names are added to the
	/// same prefix, and "_alpha" is added to a full texture name to build a blend texture name.
	/// </summary>
	private static string c_szCommonTexturePrefix = "track{0:00}_";    private static string[] c_arCommonTextureSuffix = new string[] {"alpha-railing", "alpha-tree", "barriers", "billboards", "building01", "building02", "ground01", "ground02", "ground02_alpha", "sky01", "sky02", string.Empty,string.Empty,string.Empty,string.Empty};    private static string c_szSkyMaterialName = "sky_{0:00}_material";    private static string c_szLightMapName = "lightmap";    private static string c_szSpecularCubeMapName = "specular";    private static string c_szCubeMapName = "cubemap";    private static string c_szGroundAlphaName = "_alpha";

	/// <summary>
	/// Per-device quality for track 1's common textures, read as one flat array of 11 rows by 15
	/// columns. The row is the common texture in suffix order and the column is CONST.DEVICE_CLASS.
	/// GetTextureQualityFolder reads entry DEVICE_CLASS + texture*15. Device class 5 asking for
	/// ground01 (row 6) reads 5+90=95, the XLarge entry. The same class asking for barriers (row 2)
	/// reads entry 35, which is Large. Each row must keep exactly 15 entries, or every later row
	/// shifts under the formula.
	/// </summary>
	private static eTextureQuality[] c_arTrack01TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 2's table, reached as c_arTrackTextureQualities[1]. Device class 14, the last column,
	/// reads Medium in every row; for billboards (row 3) that is entry 14+45=59. Rows are 15 wide
	/// and follow the suffix order. The tables are picked only by track and share one formula, so a
	/// new texture row has to be added in the same position in every track table.
	/// </summary>
	private static eTextureQuality[] c_arTrack02TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 3's table, reached as c_arTrackTextureQualities[2] because callers pass trackID-1. For
	/// the sky01 row (row 9) on device class 0, the read is entry 0+135=135, which is Large. The
	/// last entry that can be read is row 10, class 14, at 164. That makes 165 entries enough for
	/// suffix entries 0 to 10, the only ones ApplyTrackQuality does not skip.
	/// </summary>
	private static eTextureQuality[] c_arTrack03TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 4's table. Here only the ground01 and ground02 rows hold an XLarge, both in column 5,
	/// at entries 95 and 110. Device class 5 asking for ground02 (row 7) gets 5+105=110 and so the
	/// XLarge folder. Device class 4 reads 109 and gets Large.
	/// </summary>
	private static eTextureQuality[] c_arTrack04TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 5's table, the fifth entry of the outer array. The _BlendTex lookup in
	/// ApplyTrackQuality always asks for the Ground_A row, whichever common material matched, so
	/// that row sets every blend texture folder on this track. Device class 2 on the ground02_alpha
	/// row (row 8) reads 2+120=122, which is Large.
	/// </summary>
	private static eTextureQuality[] c_arTrack05TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 6's table. Its position in c_arTrackTextureQualities decides which track uses it, not
	/// the field's name: the sixth entry there serves trackID 6. Device class 10 on building01 (row
	/// 4) reads 10+60=70, which is Large.
	/// </summary>
	private static eTextureQuality[] c_arTrack06TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 7's table. alpha-railing is row 0, so its entries are read directly by device class:
	/// class 14 reads entry 14 (Medium) and class 13 reads entry 13 (Large). Track 7's extra
	/// materials, listed in its track-specific pairs, take their folder from
	/// c_arTrackSpecificMaterialQualities instead of from this table.
	/// </summary>
	private static eTextureQuality[] c_arTrack07TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 8's table. alpha-tree is row 1, so device class 7 reads 7+15=22, which is Large. Track
	/// 8's water material is listed in the track-specific pairs, so its texture folder comes from
	/// the track-specific quality row, not from here.
	/// </summary>
	private static eTextureQuality[] c_arTrack08TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 9's table. A common texture's folder and its lightmap's folder can differ. On device
	/// class 0 this table gives Large for building02 (entry 75), while c_arTrackLightmapQualities
	/// gives Medium for track 9 at entry 0+8*15=120.
	/// </summary>
	private static eTextureQuality[] c_arTrack09TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 10's table, the tenth array in c_arTrackTextureQualities. TryApplySkyMaterial reads
	/// the sky02 row (row 10) for the _DetailTex of the sky copy, and reads sky01 (row 9) for its
	/// _MainTex. Device class 3 on sky02 reads 3+150=153, which is Large.
	/// </summary>
	private static eTextureQuality[] c_arTrack10TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 11's table. billboards is row 3: device class 14 reads 59 (Medium) and class 0 reads
	/// 45 (Large). Supporting a new device class would need a sixteenth column in every row of
	/// every table, and a stride other than 15 in all four folder lookups.
	/// </summary>
	private static eTextureQuality[] c_arTrack11TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 12's table, reached as c_arTrackTextureQualities[11]. ground01 on device class 6 reads
	/// 6+90=96, which is Large. In this table only column 5 of the two ground rows holds XLarge.
	/// </summary>
	private static eTextureQuality[] c_arTrack12TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Track 13's table, the last entry of c_arTrackTextureQualities, so 13 is the highest trackID
	/// the lookups accept. TryApplySkyMaterial skips this track. Even so, a material named
	/// track13_sky01 or track13_sky02 would still match as a common texture in ApplyTrackQuality
	/// and read rows 9 and 10 here.
	/// </summary>
	private static eTextureQuality[] c_arTrack13TextureQuality = new eTextureQuality[]
	{
		//alpha-railing
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//alpha-tree
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//barriers
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//billboards
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//building02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.XLarge, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//ground02_alpha
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky01
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//sky02
		eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// The outer index is trackID-1, so entry 0 is track 1 and entry 12 is track 13. The folder
	/// lookups index this array and the three flat tables below directly. A trackID outside 1 to 13
	/// therefore throws IndexOutOfRangeException at the first lookup reached for that renderer.
	/// </summary>
	private static eTextureQuality[][] c_arTrackTextureQualities =          new eTextureQuality[][]          {            c_arTrack01TextureQuality,            c_arTrack02TextureQuality,            c_arTrack03TextureQuality,            c_arTrack04TextureQuality,            c_arTrack05TextureQuality,            c_arTrack06TextureQuality,            c_arTrack07TextureQuality,            c_arTrack08TextureQuality,            c_arTrack09TextureQuality,            c_arTrack10TextureQuality,            c_arTrack11TextureQuality,            c_arTrack12TextureQuality,            c_arTrack13TextureQuality,          };

	/// <summary>
	/// One lightmap quality row per track: 13 rows of 15 device-class columns, read at DEVICE_CLASS
	/// + (trackID-1)*15. Track 3 on device class 3 reads 3+30=33 (Large), while class 6 reads 36
	/// (Medium). The common path and the track-specific path both use this row, so every copy on a
	/// track that exposes _LightMap gets the same lightmap file from the same folder.
	/// </summary>
	private static eTextureQuality[] c_arTrackLightmapQualities = new eTextureQuality[]
	{
		//track01
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track02
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track03
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track04
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track05
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track06
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track07
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track08
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track09
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track10
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track11
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track12
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track13
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Cubemap quality rows, laid out like the lightmap table and read by
	/// GetTrackCubemapQualityFolder at DEVICE_CLASS + (trackID-1)*15. The folder chosen here serves
	/// the specular cubemap bound to _Cube. Track 2 on device class 9 reads 9+15=24 (Medium), and
	/// class 10 reads 25 (Large).
	/// </summary>
	private static eTextureQuality[] c_arTrackCubemapQualities = new eTextureQuality[]
	{
		//track01
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track02
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track03
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track04
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track05
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track06
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track07
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track08
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track09
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track10
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track11
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track12
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track13
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Folder quality for track-specific textures, one 15-column row per track, read by
	/// GetTrackSpecificTextureQualityFolder. In track 1's row, columns 6 to 9 are Large, while the
	/// lightmap row has Medium there. Track 1 on device class 7 therefore loads its specific
	/// texture from the Large folder but its lightmap from the Medium one.
	/// </summary>
	private static eTextureQuality[] c_arTrackSpecificMaterialQualities = new eTextureQuality[]
	{
		//track01
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track02
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track03
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track04
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track05
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track06
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track07
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track08
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track09
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track10
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track11
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track12
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
		//track13
		eTextureQuality.Medium, eTextureQuality.Medium, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Large, eTextureQuality.Medium,
	};

	/// <summary>
	/// Each per-track list holds flat pairs. The even entry is a material name, compared exactly
	/// and case-sensitively with the renderer's shared material. The odd entry after it is the
	/// texture file loaded for that material. Tracks 1 and 5 have empty lists. A file can be shared
	/// across tracks: track 4 has a pair whose material and texture are both track02_sun. Pair k is
	/// cached in slot 11+k. The outer array is indexed by trackID-1, in the same order as the
	/// quality tables.
	/// </summary>
	private static string[] c_arTrack01SpecificMaterialToTexture = new string[]    {    };    private static string[] c_arTrack02SpecificMaterialToTexture = new string[]    {      "Sun","track02_sun",    };    private static string[] c_arTrack03SpecificMaterialToTexture = new string[]    {      "lamplights","track03_lamplights",    };    private static string[] c_arTrack04SpecificMaterialToTexture = new string[]    {      "lamplights", "track04_lamplights", "track02_sun", "track02_sun", "track04_building03", "track04_building03",    };    private static string[] c_arTrack05SpecificMaterialToTexture = new string[]    {    };    private static string[] c_arTrack06SpecificMaterialToTexture = new string[]    {      "track06_ground03", "track06_ground03",    };    private static string[] c_arTrack07SpecificMaterialToTexture = new string[]    {      "track07_oilpump", "track07_alpha-oilpump", "track07_alpha-oilpump", "track07_alpha-oilpump", "track07_building03", "track07_building03", "track02_Sun", "track02_sun",    };    private static string[] c_arTrack08SpecificMaterialToTexture = new string[]    {      "track08_water", "track08_water",    };    private static string[] c_arTrack09SpecificMaterialToTexture = new string[]    {      "lamplights", "track09_lamplights",    };    private static string[] c_arTrack10SpecificMaterialToTexture = new string[]    {      "lamplights", "track10_lamplights", "track02_Sun", "track02_sun", "track10_building03", "track10_building03",    };    private static string[] c_arTrack11SpecificMaterialToTexture = new string[]    {      "lamplights", "track11_lamplights", "track11_building03", "track11_building03",    };    private static string[] c_arTrack12SpecificMaterialToTexture = new string[]    {      "track12_ground03", "track12_ground03", "track12_water", "track12_water",    };    private static string[] c_arTrack13SpecificMaterialToTexture = new string[]    {      "track13_building03", "track13_building03", "track13_building04", "track13_building04", "track10_lamplights", "track13_lamplights", "track13_lamplights", "track13_lamplights",    };    private static string[][] c_arTrackSpecificMaterialsToTextures =          new string[][]          {			c_arTrack01SpecificMaterialToTexture,			c_arTrack02SpecificMaterialToTexture,			c_arTrack03SpecificMaterialToTexture,			c_arTrack04SpecificMaterialToTexture,			c_arTrack05SpecificMaterialToTexture,			c_arTrack06SpecificMaterialToTexture,			c_arTrack07SpecificMaterialToTexture,			c_arTrack08SpecificMaterialToTexture,			c_arTrack09SpecificMaterialToTexture,			c_arTrack10SpecificMaterialToTexture,			c_arTrack11SpecificMaterialToTexture,			c_arTrack12SpecificMaterialToTexture,			c_arTrack13SpecificMaterialToTexture,          };



	/// <summary>
	/// Get the actual texture name to load
	/// </summary>
	private static string GetTextureName(eTrackCommonTexture tex, int trackID)
	{
		// Builds a common texture's file name from the track number and the suffix at the enum's
		// integer value. Track 3 with value 6 gives "track03_" + "ground01" = "track03_ground01".
		// The enum value indexes the suffix array directly, so values 11 to 14 give only
		// "track03_", and any value above 14 throws.
		return string.Format(c_szCommonTexturePrefix, trackID)+c_arCommonTextureSuffix[(int)tex];
	}

	/// <summary>
	/// Get the actual texture name to load
	/// </summary>
	private static string GetAlphaTextureName(eTrackCommonTexture tex, int trackID)
	{
		// Adds "_alpha" to the common name, so ground02 on track 3 becomes
		// "track03_ground02_alpha". That is the same file name the ground02_alpha suffix produces.
		// ApplyTrackQuality uses this name for the _BlendTex slot of a matched copy.
		return GetTextureName(tex, trackID)+c_szGroundAlphaName;
	}

	/// <summary>
	/// Get the actual light map name to load
	/// </summary>
	private static string GetLightMapName(int trackID)
	{
		// Each track has one lightmap, named from the same prefix: track 7 gives
		// "track07_lightmap". This takes the 1-based trackID, unlike the folder lookups, which
		// take trackID-1. Callers pass trackID here and trackID-1 to the folder lookup for the
		// same path.
		return string.Format(c_szCommonTexturePrefix, trackID)+c_szLightMapName;
	}

	/// <summary>
	/// Get the actual specular cube map name to load
	/// </summary>
	private static string GetSpecularMapName(int trackID)
	{
		// Names the per-track specular cubemap, for example "track12_specular" for track 12. Both
		// the common and the track-specific material paths bind this file to the _Cube property.
		return string.Format(c_szCommonTexturePrefix, trackID)+c_szSpecularCubeMapName;
	}

	/// <summary>
	/// Get the actual cube map name to load
	/// </summary>
	private static string GetCubeMapName(int trackID)
	{
		// Builds the per-track cubemap file name with the same prefix rule, for example
		// "track05_cubemap" for track 5.
		return string.Format(c_szCommonTexturePrefix, trackID)+c_szCubeMapName;
	}

	/// <summary>
	/// Get the texture quality folder according to device
	/// </summary>
	private static string GetTextureQualityFolder(eTrackCommonTexture tex, int trackIndex)
	{
		// The index is the device-class column plus 15 per texture row. With DEVICE_CLASS 5 and
		// ground02 (value 7) the index is 5+105=110. The formula has no bounds check. A class
		// outside 0 to 14 reads a column of a neighbouring row, or throws past the end of the
		// table, so the class has to stay in range.
		int iIndex=(int)CONST.DEVICE_CLASS+(int)tex*15;

		// trackIndex is zero-based here; callers pass trackID-1. The outer index picks the track's
		// table and the inner index picks the row and column within it.
		eTextureQuality q=c_arTrackTextureQualities[trackIndex][iIndex];

		return QUALITY_SPECS.GetTextureQualityFolderName(q);
	}

	/// <summary>
	/// Get the texture quality folder according to device
	/// </summary>
	private static string GetTrackLightmapQualityFolder(int trackIndex)
	{
		// Same stride of 15, but the row is the track instead of a texture, because each track has
		// one lightmap. Track 1 (index 0) on device class 12 reads entry 12, which is Large.
		int iIndex=(int)CONST.DEVICE_CLASS+trackIndex*15;

		eTextureQuality q=c_arTrackLightmapQualities[iIndex];

		// This folder serves both common and track-specific copies, so changing a row here moves
		// every lightmap of that track at once.
		return QUALITY_SPECS.GetTextureQualityFolderName(q);
	}

	/// <summary>
	/// Get the texture quality folder according to device
	/// </summary>
	private static string GetTrackCubemapQualityFolder(int trackIndex)
	{
		// Track 13 (index 12) on device class 14 reads 14+180=194, the last entry of the cubemap
		// table, which is Medium.
		int iIndex=(int)CONST.DEVICE_CLASS+trackIndex*15;

		eTextureQuality q=c_arTrackCubemapQualities[iIndex];

		// The folder found here is paired with the specular file name, not the cubemap file name,
		// in both material paths.
		return QUALITY_SPECS.GetTextureQualityFolderName(q);
	}

	/// <summary>
	/// Get the texture quality folder according to device
	/// </summary>
	private static string GetTrackSpecificTextureQualityFolder(int trackIndex)
	{
		// For device class 6, track 2 reads 6+15=21, which is Large here, while the lightmap row
		// for the same track gives Medium at the same index.
		int iIndex=(int)CONST.DEVICE_CLASS+trackIndex*15;

		eTextureQuality q=c_arTrackSpecificMaterialQualities[iIndex];

		// Used only for the texture named in a track-specific pair; the lightmap and specular maps
		// of those copies still use their own tables.
		return QUALITY_SPECS.GetTextureQualityFolderName(q);
	}

	/// <summary>
	/// Try to find and apply track specific materials
	/// </summary>
	private static bool TryApplyTrackSpecificMaterials(Renderer r, ref Material[] arMaterials, int trackID)
	{
		// Stays false unless a pair matches. Set once any pair matches, so it reports whether the
		// renderer was moved onto a track-specific copy.
		bool bFound=false;

		// Unity's implicit bool on an Object is false for a null or destroyed material. A renderer
		// without one returns false before the track list is indexed, so a bad trackID does not
		// throw on such renderers.
		if(r.sharedMaterial)
		{
			// Steps two entries at a time through the pairs. For track 4, with six entries, i
			// takes the values 0, 2 and 4, checking the names lamplights, track02_sun and
			// track04_building03. For tracks 1 and 5 the loop body never runs and the method
			// returns false.
			for(int i=0;i<c_arTrackSpecificMaterialsToTextures[trackID-1].Length;i+=2)
			{
				// Exact, case-sensitive comparison, unlike the lowercased comparisons for common
				// and sky materials. The loop continues after a match. Later pairs are then
				// checked against the material the renderer holds at that point, which after a
				// match is the cached copy.
				if(r.sharedMaterial.name==c_arTrackSpecificMaterialsToTextures[trackID-1][i+0])
				{
					// Track-specific copies live in slots 11 to 14. These are the four slots whose
					// common suffix is empty, so they never collide with a common-texture copy.
					// Pair number i/2 maps to slot 11+i/2, so the third pair (i=4) uses slot 13. A
					// fifth pair would need slot 15, which holds the sky copy, so each track list
					// can hold at most four pairs.
					int iMatIndex=11+i/2;

					//Create copy of property so we don't modify original material
					if(!arMaterials[iMatIndex])
					{
						// The first renderer with this material name creates the copy; later
						// renderers skip to the assignment and reuse it. The texture assignments
						// below change only this copy, so the asset the renderer started with
						// keeps its own textures.
						arMaterials[iMatIndex]=new Material(r.sharedMaterial);

						// Each texture property is filled only if the copy's shader declares it. A
						// shader without _MainTex keeps the texture it was copied with.
						if(arMaterials[iMatIndex].HasProperty("_MainTex"))
						{
							// The folder comes from the track-specific quality row and the file is
							// the odd entry of the pair. Track 3 matching lamplights loads
							// "Textures/Tracks/<folder>/track03_lamplights".
							string strTexturePath="Textures/Tracks/"+GetTrackSpecificTextureQualityFolder(trackID-1)+"/"+c_arTrackSpecificMaterialsToTextures[trackID-1][i+1];

							// Resources.Load returns null when nothing exists at the path, and the
							// as cast gives null for an asset that is not a Texture. Either way
							// the else branch below logs a warning.
							Texture tSpecificTexture=Resources.Load(strTexturePath) as Texture;

							// On failure the copy keeps the texture it was cloned with, so the
							// renderer still draws, only without the quality-specific file.
							if(tSpecificTexture)
							{
								//Apply texture to the copy so we don't modify original material
								arMaterials[iMatIndex].SetTexture("_MainTex", tSpecificTexture);
							}
							else
							{
								// Passing the renderer's GameObject as context lets the Unity
								// console highlight the object whose texture was not found.
								// Processing then goes on with the next property.
								Debug.LogWarning("Cannot find track specific texture : "+strTexturePath, r.gameObject);
							}
						}

						// The lightmap is shared by the whole track, so a track-specific copy gets
						// the same file as the common copies: "track03_lightmap" for track 3, from
						// the folder chosen by c_arTrackLightmapQualities.
						if(arMaterials[iMatIndex].HasProperty("_LightMap"))
						{
							// The folder lookup takes trackID-1 and the name builder takes
							// trackID; swapping them would load another track's lightmap.
							string strTexturePath="Textures/Tracks/"+GetTrackLightmapQualityFolder(trackID-1)+"/"+GetLightMapName(trackID);

							Texture tSpecificTexture=Resources.Load(strTexturePath) as Texture;

							if(tSpecificTexture)
							{
								//Apply texture to the copy so we don't modify original material
								arMaterials[iMatIndex].SetTexture("_LightMap", tSpecificTexture);
							}
							else
							{
								Debug.LogWarning("Cannot find track specific texture : "+strTexturePath, r.gameObject);
							}
						}

						// _Cube receives the specular map, for example "track10_specular" for
						// track 10, from the folder chosen by the cubemap quality row.
						if(arMaterials[iMatIndex].HasProperty("_Cube"))
						{
							string strTexturePath="Textures/Tracks/"+GetTrackCubemapQualityFolder(trackID-1)+"/"+GetSpecularMapName(trackID);

							Texture tSpecificTexture=Resources.Load(strTexturePath) as Texture;

							if(tSpecificTexture)
							{
								//Apply texture to the copy so we don't modify original material
								arMaterials[iMatIndex].SetTexture("_Cube", tSpecificTexture);
							}
							else
							{
								// The warning text is the same for all three properties of this
								// method; the path in the message shows which load failed.
								Debug.LogWarning("Cannot find track specific texture : "+strTexturePath, r.gameObject);
							}
						}
					}

					// Runs whether the copy was just made or was already cached, so every renderer
					// with this material name shares one copy. Setting sharedMaterial avoids the
					// per-renderer instance that reading renderer.material would create.
					r.sharedMaterial=arMaterials[iMatIndex];

					// Set inside the loop, so a match on any pair makes the result true even when
					// later pairs do not match.
					bFound=true;
				}
			}
		}

		// True if at least one pair matched the renderer's material name.
		return bFound;
	}

	/// <summary>
	/// Try to find and apply sky quality
	/// </summary>
	private static bool TryApplySkyMaterial(Renderer r, ref Material[] arMaterials, int trackID)
	{
		// The sky name compare lowercases and trims both sides, so a material named "
		// Sky_05_Material" still matches for trackID 5. The copy goes into slot 15, apart from the
		// sky01 common copy in slot 9, and later sky renderers are moved onto the same copy.
		if(r.sharedMaterial&&
			trackID!=13&&//Track 13 doesn't have sk option(sky is a shader on the object)
			r.sharedMaterial.name.ToLower().Trim()==string.Format(c_szSkyMaterialName, trackID).ToLower().Trim())
		{
			// A sky copy made earlier in this call is reused as it is. Only the first sky renderer
			// triggers the texture loads below.
			if(arMaterials[15])
			{
				// The early return skips both the _MainTex and the _DetailTex loads for every sky
				// renderer after the first.
				r.sharedMaterial=arMaterials[15];
				return true;
			}

			//Create copy of property so we don't modify original material
			arMaterials[15]=new Material(r.sharedMaterial);

			// The sky shader's main texture gets this track's sky01 common texture, for example
			// "track04_sky01", with its folder taken from the sky01 row of the track's quality
			// table.
			if(arMaterials[15].HasProperty("_MainTex"))
			{
				string strTexturePath="Textures/Tracks/"+GetTextureQualityFolder(eTrackCommonTexture.Sky01, trackID-1)+"/"+GetTextureName(eTrackCommonTexture.Sky01, trackID);

				// Slot 15 is already filled before this load runs, so any later sky renderer in
				// this call reuses the copy even if this load fails.
				Texture tSkyTexture=Resources.Load(strTexturePath) as Texture;

				if(tSkyTexture)
				{
					//Apply texture to the copy so we don't modify original material
					arMaterials[15].SetTexture("_MainTex", tSkyTexture);
				}
				else
				{
					// When the sky texture is missing, the copy is still assigned and keeps the
					// texture cloned from the original sky material.
					Debug.LogWarning("Cannot find sky texture : "+strTexturePath, r.gameObject);
				}
			}

			// _DetailTex takes this track's sky02 texture, for example "track04_sky02". Its folder
			// comes from the sky02 row, so the two sky layers can come from different quality
			// folders if their rows differ for the device class.
			if(arMaterials[15].HasProperty("_DetailTex"))
			{
				string strTexturePath="Textures/Tracks/"+GetTextureQualityFolder(eTrackCommonTexture.Sky02, trackID-1)+"/"+GetTextureName(eTrackCommonTexture.Sky02, trackID);

				Texture tSkyTexture=Resources.Load(strTexturePath) as Texture;

				if(tSkyTexture)
				{
					//Apply texture to the copy so we don't modify original material
					arMaterials[15].SetTexture("_DetailTex", tSkyTexture);
				}
				else
				{
					// Logs the exact path tried for sky02; the copy keeps its cloned detail
					// texture.
					Debug.LogWarning("Cannot find sky texture : "+strTexturePath, r.gameObject);
				}
			}

			// Moves the renderer onto the new sky copy. ApplyTrackQuality still calls
			// TryApplyTrackSpecificMaterials for the same renderer, which then compares the name
			// of the material the renderer now holds against the track's pairs.
			r.sharedMaterial=arMaterials[15];

			// Returns true whenever the renderer is moved onto the sky copy.
			return true;
		}

		// Also returned for trackID 13 and for any non-sky material.
		return false;
	}

	/// <summary>
	/// Apply the quality setting to an instanciated track model
	/// </summary>
	static public void ApplyTrackQuality(ref GameObject trackRootNode, int trackID)
	{
		// Slots 0 to 10 hold the copies of the common materials, slots 11 to 14 the track-specific
		// copies and slot 15 the sky copy. The cache lives only for this
		// call, so each call creates new copies. The caller must pass a trackID from 1 to 13, and
		// CONST.DEVICE_CLASS must be from 0 to 14.
		Material[] arMaterials=new Material[16];

		//Parse all object to replace material on them
		foreach(Renderer r in trackRootNode.GetComponentsInChildren<Renderer>())
		{
			// Reset for each renderer, and it decides whether the sky and track-specific handlers
			// get a turn. GetComponentsInChildren is called without includeInactive, so renderers
			// on inactive objects are not visited and keep their original materials.
			bool bMaterialFound=false;

			// The limit of 15 matches the suffix list. The compare
			// lowercases both sides but does not trim them. The loop does not stop at a match, but
			// the suffix names all differ, so at most one full name can equal the material's name.
			for(int i=0;i<15;i++)
			{
				//Ignore empty spot in common std texture array
				if(c_arCommonTextureSuffix[i]==string.Empty)
					continue;

				//By default, standard textures override the given value
				//It means that if no specific texture is found, standard will be applied.
				if(r.sharedMaterial&&
					r.sharedMaterial.name.ToLower()==GetTextureName((eTrackCommonTexture)i, trackID).ToLower())
				{
					// A common match means the sky and track-specific handlers are not called for
					// this renderer. A material name that matches both a common suffix and a track
					// pair therefore gets only the common handling.
					bMaterialFound=true;

					//Create copy of property so we don't modify original material
					if(!arMaterials[i])
					{
						// The first renderer with this common material creates the copy in slot i,
						// where i is the suffix index. Every later renderer with the same name in
						// this call reuses it at the assignment below.
						arMaterials[i]=new Material(r.sharedMaterial);
						// The name is copied so that the ground02 test below, and the name
						// comparisons on later passes of this loop, see the asset's own name on
						// the copy.
						arMaterials[i].name=r.sharedMaterial.name;

						// Contains, not equality, so both "trackNN_ground02" and
						// "trackNN_ground02_alpha" materials get the ground shader. The test is
						// case-sensitive, unlike the lowercased match above. A material named
						// "Track03_Ground02" matches the suffix but skips this block.
						if(arMaterials[i].name.Contains("ground02"))
						{
							// Shader.Find returns null when the name from QUALITY_SPECS is not a
							// loaded shader. In that case the copy keeps its original shader and
							// no road colour is applied.
							Shader pGroundShader=Shader.Find(QUALITY_SPECS.GetGround02Shader());

							// The shader is swapped only when it differs. The colour step is
							// inside this branch, so a material that already uses the ground
							// shader keeps its own _Color.
							if(pGroundShader&&
								!arMaterials[i].shader.Equals(pGroundShader))
							{
								arMaterials[i].shader=pGroundShader;

								// Magenta works as a no-override marker: when QUALITY_SPECS
								// returns it, the colour from the original material stays. Any
								// other colour is written to _Color after the shader swap, so it
								// lands on the new shader's property.
								if(QUALITY_SPECS.GetRoadColor()!=Color.magenta)
								{
									arMaterials[i].SetColor("_Color", QUALITY_SPECS.GetRoadColor());
								}
							}
						}

						// The main texture's folder comes from this texture's own row and the
						// current device class. For track 2, ground01 on device class 5, that is
						// the XLarge folder, and the file is "track02_ground01".
						if(arMaterials[i].HasProperty("_MainTex"))
						{
							// The folder lookup takes trackID-1 and the name builder takes
							// trackID, the same pairing used in the sky and track-specific paths.
							string strTexturePath="Textures/Tracks/"+GetTextureQualityFolder((eTrackCommonTexture)i, trackID-1)+"/"+GetTextureName((eTrackCommonTexture)i, trackID);

							// Loads run only when a slot's copy is first created, so each common
							// texture is requested at most once per call however many renderers
							// use it.
							Texture tMainTexture=Resources.Load(strTexturePath) as Texture;

							if(tMainTexture)
							{
								//Apply texture to the copy so we don't modify original material
								arMaterials[i].SetTexture("_MainTex", tMainTexture);
							}
							else
							{
								// The warning names the exact path tried. The copy keeps the
								// texture cloned from the scene material, so the track still
								// renders with the original texture.
								Debug.LogWarning("Cannot find texture : "+strTexturePath, r.transform.gameObject);
							}
						}

						// _BlendTex takes this texture's name plus "_alpha", but its folder always
						// comes from the Ground_A row, whichever common texture matched. For
						// ground02 on track 3 the file is "track03_ground02_alpha".
						if(arMaterials[i].HasProperty("_BlendTex"))
						{
							string strTexturePath="Textures/Tracks/"+GetTextureQualityFolder(eTrackCommonTexture.Ground_A, trackID-1)+"/"+GetAlphaTextureName((eTrackCommonTexture)i, trackID);

							// Loaded into the copy only; the original material's blend texture is
							// unchanged.
							Texture tAlphaTexture=Resources.Load(strTexturePath) as Texture;

							if(tAlphaTexture)
							{
								//Apply texture to the copy so we don't modify original material
								arMaterials[i].SetTexture("_BlendTex", tAlphaTexture);
							}
							else
							{
								Debug.LogWarning("Cannot find texture : "+strTexturePath, r.transform.gameObject);
							}
						}

						// The lightmap file and folder depend only on the track and the device
						// class, so every common copy with a _LightMap property loads the same
						// file, for example "track06_lightmap" for track 6.
						if(arMaterials[i].HasProperty("_LightMap"))
						{
							string strTexturePath="Textures/Tracks/"+GetTrackLightmapQualityFolder(trackID-1)+"/"+GetLightMapName(trackID);

							Texture tLightMapTexture=Resources.Load(strTexturePath) as Texture;

							if(tLightMapTexture)
							{
								//Apply texture to the copy so we don't modify original material
								arMaterials[i].SetTexture("_LightMap", tLightMapTexture);
							}
							else
							{
								// A missing lightmap leaves the cloned lightmap on this copy;
								// other copies still try their own load.
								Debug.LogWarning("Cannot find LightMap : "+strTexturePath, r.transform.gameObject);
							}
						}

						// _Cube gets the specular cubemap, "trackNN_specular", from the cubemap
						// quality folder, the same pairing the track-specific path uses.
						if(arMaterials[i].HasProperty("_Cube"))
						{
							string strTexturePath="Textures/Tracks/"+GetTrackCubemapQualityFolder(trackID-1)+"/"+GetSpecularMapName(trackID);

							Texture tSpecularCubemapTexture=Resources.Load(strTexturePath) as Texture;

							if(tSpecularCubemapTexture)
							{
								//Apply texture to the copy so we don't modify original material
								arMaterials[i].SetTexture("_Cube", tSpecularCubemapTexture);
							}
							else
							{
								// The warning uses the renderer's GameObject as context, as the
								// other loads in this loop do.
								Debug.LogWarning("Cannot find CubeMap : "+strTexturePath, r.transform.gameObject);
							}
						}
					}

					// Assigned whether the copy is new or cached. The loop then continues, and
					// later passes compare the copy's name, which was set equal to the original's,
					// so no second suffix can match.
					r.sharedMaterial=arMaterials[i];
				}
			}

			//Material was not standard, a specific material could be found (for this track only)
			if(!bMaterialFound)
			{
				//Like sky, if the track specific material is found, the standard mat will be overridden.
				TryApplySkyMaterial(r, ref arMaterials, trackID);

				// Both handlers run and their return values are not used here. The sky handler
				// goes first, so if it moves the renderer onto the sky copy, the track-specific
				// handler then tests the name of that copy rather than the original material.
				TryApplyTrackSpecificMaterials(r, ref arMaterials, trackID);
			}
		}
	}
};
