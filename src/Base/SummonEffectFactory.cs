/*
 * Picks and spawns the visual effect for a summon result and plays the summon sound.
 * CreateEidolonEffect is the entry point. It sorts the id into item, normal eidolon or high-star
 * eidolon through JudgeSummType, which reads the quality from EidolonManager's config. It then
 * calls one of the Create methods. Each of those loads a named prefab from the asset bundles,
 * attaches a WidgetRenderQueueModifier bound to the parent's UIWidget at offset 3, and parents the
 * prefab to the parent with an identity transform. The shared instance is created lazily and holds
 * no state.
 */
using UnityEngine;
using AssetBundles;

namespace Base
{
    public class SummonEffectFactory
    {
        /// <summary>
        /// An eidolon whose quality is at or above this gets the super effect: quality 3 or 4 gives
        /// superEidolon, quality 2 gives normalEidolon.
        /// </summary>
        public const int SUPER_EIDOLON_STAR = 3;//超级艾多洛恩条件星级
        public const string EFFECT_AUDIO_PATH = "zhaohuan";
        //艾多洛恩召唤种类
        private enum SummonType
        {
            normalItem = 0,
            normalEidolon = 1,
            superEidolon = 2
        }

        /// <summary>
        /// Created on the first GetInstance call and returned by every later call.
        /// </summary>
        private static SummonEffectFactory instance_;

        public SummonEffectFactory()
        {
        }

        //单例
        public static SummonEffectFactory GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new SummonEffectFactory();
            }
            return instance_;
        }

        /// <summary>
        /// Ids from 70000 through 70999 inclusive count as eidolons; every other id is an item and
        /// needs no config lookup.
        /// </summary>
        bool IsEidolon(int id)
        {
            return 70000 <= id && id <= 70999;
        }
        //召唤类型 3星
        SummonType JudgeSummType(int id)
        {
            if (!IsEidolon(id))
            {
                return SummonType.normalItem;
            }
            EidolonConfig config = EidolonManager.GetInstance().GetEidolonConfig(id);
            // An in-range id with no config falls back to the item path, so no eidolon effect is
            // spawned for it.
            if (config == null)
            {
                return SummonType.normalItem;
            }
            return config.GetQuality() >= SUPER_EIDOLON_STAR ? SummonType.superEidolon : SummonType.normalEidolon;
        }

        //创建普通艾多洛恩特效
        public GameObject CreateNormalEidolonEffect(GameObject parent)
        {
            GameObject effect = AssetBundleLoad.Instance.CreateGameObject("Normal_Eidolon_Effect");
            // Binds the effect's render ordering to the parent's UIWidget. If the parent has no
            // UIWidget, GetComponent gives null here.
            WidgetRenderQueueModifier mod = effect.AddComponent<WidgetRenderQueueModifier>();
            mod.widget = parent.GetComponent<UIWidget>();
            mod.offsetPanelDepth = 3;
            NGUIUtility.SetParentToIdentity(effect, parent);
            // Returns the "EidolonSite" child rather than the effect root, so the caller gets the
            // anchor inside the effect.
            return FindObjBJUtility.FindChild(effect, "EidolonSite");
        }

        //创建高级艾多洛恩特效 3星艾多洛恩
        public GameObject CreateSuperEidolonEffect(GameObject parent)
        {
            GameObject effect = AssetBundleLoad.Instance.CreateGameObject("Super_Eidolon_Effect");
            WidgetRenderQueueModifier mod = effect.AddComponent<WidgetRenderQueueModifier>();
            mod.widget = parent.GetComponent<UIWidget>();
            mod.offsetPanelDepth = 3;
            NGUIUtility.SetParentToIdentity(effect, parent);
            return FindObjBJUtility.FindChild(effect, "EidolonSite");
        }

        //创建道具特效
        public void CreateNormalItemEffect(GameObject parent)
        {
            GameObject effect = AssetBundleLoad.Instance.CreateGameObject("Normal_Item_Effect");
            WidgetRenderQueueModifier mod = effect.AddComponent<WidgetRenderQueueModifier>();
            mod.widget = parent.GetComponent<UIWidget>();
            mod.offsetPanelDepth = 3;
            NGUIUtility.SetParentToIdentity(effect, parent);
        }

        /// <summary>
        /// Unlike the other builders, this adds no render-queue modifier. It always returns the
        /// fixed time 0.4 whatever the prefab is.
        /// </summary>
        public float CreateTransformItemEffect(GameObject parent)
        {
            GameObject effect = AssetBundleLoad.Instance.CreateGameObject("EidolonItem_Trans_Effect");
            NGUIUtility.SetParentToIdentity(effect, parent);
            return 0.4f;
        }

        //创建道具特效 倍抽
        public void CreateMultiItemEffect(GameObject parent)
        {
            GameObject effect = AssetBundleLoad.Instance.CreateGameObject("Multi_Item_Effect");
            WidgetRenderQueueModifier mod = effect.AddComponent<WidgetRenderQueueModifier>();
            mod.widget = parent.GetComponent<UIWidget>();
            mod.offsetPanelDepth = 3;
            NGUIUtility.SetParentToIdentity(effect, parent);
        }

        public GameObject CreateEidolonEffect(int id, GameObject parent)
        {
            SummonType type = JudgeSummType(id);

            // The sound plays for every id, items included. If the clip fails to load, the sound
            // is skipped silently and the effect is still created.
            UnityEngine.AudioClip clip = AssetBundleLoad.Instance.LoadObject<AudioClip>(EFFECT_AUDIO_PATH, ".ogg");
            if (clip != null)
            {
                AudioManager.GetInstance().PlaySound(clip);
            }
            switch (type)
            {
                case SummonType.normalEidolon:
                    return CreateNormalEidolonEffect(parent);
                case SummonType.superEidolon:
                    return CreateSuperEidolonEffect(parent);
                // Items get no effect here. The parent itself is returned, so callers always
                // receive an object to use as the anchor.
                case SummonType.normalItem:
                    return parent;
            }
            return parent;
        }
    }
}
