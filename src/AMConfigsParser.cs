using UnityEngine;

/// <summary>
/// Build parameters shipped with the game in Resources/AMBuildParams ("name=value" lines), read on
/// first use. build_type "screenshot" marks a build made for store screenshots.
/// </summary>
public class AMConfigsParser
{
    public class AMBuildParams
    {
        public string build_type = string.Empty;
    }

    static AMBuildParams _Inside;

    public static AMBuildParams AMBuildParamsInside
    {
        get
        {
            if (_Inside == null)
            {
                _Inside = new AMBuildParams();
                TextAsset asset = Resources.Load<TextAsset>("AMBuildParams");
                if (asset != null)
                {
                    foreach (string line in asset.text.Split('\n'))
                    {
                        if (line.Trim().StartsWith("build_type="))
                        {
                            _Inside.build_type = line.Trim().Substring("build_type=".Length);
                        }
                    }
                }
            }
            return _Inside;
        }
    }
}
