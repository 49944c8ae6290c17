/*
 * Paints a random two-colour vertical gradient onto a RawImage and sets both gem materials'
 * refraction cubemap to match the chosen pair. Pair index set selects ColorSets entries set*2 and
 * set*2+1 and GlassCubeMaps[set]. GlassCubeMaps therefore needs at least one entry per colour
 * pair.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets._GameAssets.Scripts.Utils
{
    public class GradientBackground : MonoBehaviour
    {
        public RawImage img;

        [Header("Must come in bottom/top pairs")]
        public Color[] ColorSets;

        public Material GemMaterial;

        public Material GemMaterial2;

        public Cubemap[] GlassCubeMaps;

        Texture2D _backgroundTexture;

        void Awake()
        {
            // A 1x2 texture stretched over the image with bilinear filtering blends smoothly
            // between its two pixels; clamping keeps the edges from wrapping.
            _backgroundTexture = new Texture2D(1, 2);
            _backgroundTexture.wrapMode = TextureWrapMode.Clamp;
            _backgroundTexture.filterMode = FilterMode.Bilinear;


            if (ColorSets.Length % 2 != 0)
            {
                Debug.Log("Background colors not set in pairs");
                return;
            }


            // The integer Random.Range excludes its maximum, so with 6 colours set is 0 to 2. Set
            // 2 uses colours 4 and 5.
            var set = Random.Range(0, ColorSets.Length / 2);
            SetColor(ColorSets[set * 2], ColorSets[set * 2 + 1]);

            GemMaterial.SetTexture("_RefractTex", GlassCubeMaps[set]);
            GemMaterial2.SetTexture("_RefractTex", GlassCubeMaps[set]);
        }

        public void SetColor(Color bottomColor, Color topColor)
        {
            // Row 0 of a Unity texture is its bottom row, so bottomColor must come first.
            _backgroundTexture.SetPixels(
                new[] { bottomColor, topColor }
            );

            _backgroundTexture.Apply();
            img.texture = _backgroundTexture;
        }
    }
}
