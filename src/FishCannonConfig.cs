/// <summary>
/// Holds cannon and scene tuning read from one JSON object: shot interval, bullet speed, net scale
/// factor, scene id and a capture rate. Init draws the capture rate once at random between two
/// configured bounds, so each Init call can give a different rate.
/// </summary>
public class FishCannonConfig
{
    /// <summary>
    /// 炮台射击间隔 配置
    /// </summary>
    public float cannonCD_;

    /// <summary>
    /// 子弹速度
    /// </summary>
    public float bulletSpeed_ = 1.0f;

    /// <summary>
    /// 网的尺寸 放大倍数 配置
    /// </summary>
    public int netScale_ = 1;

    /// <summary>
    /// 某些场景捕获的概率有 上下限
    /// </summary>
    public float caughtRate_ = 0.9f;

    /// <summary>
    /// 场景 ID , 用于区分某一场次特殊的情况
    /// </summary>
    public int sceneId_;

    public void Init(JsonValue json)
    {
        float caughtRateBegin = json.Get("caughtRateBegin").GetFloat();
        float caughtRateEnd = json.Get("caughtRateEnd").GetFloat();

        caughtRate_ = UnityEngine.Random.Range(caughtRateBegin, caughtRateEnd);
		netScale_ = json.Get("netScale").GetInt();
		sceneId_ = json.Get("sceneId").GetInt();
		cannonCD_ = json.Get("cannonCd").GetFloat();
        bulletSpeed_ = json.Get("bulletSpeed").GetFloat();
    }
}
