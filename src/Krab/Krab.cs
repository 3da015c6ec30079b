/*
 * Small game helpers: Input keeps this frame's and last frame's mouse state so a button release
 * can be read as a one-frame event, Camera places the world's origin at the viewport centre and
 * turns world positions into screen pixels, and Sprite draws a loaded texture through that camera.
 * HSLColor turns hue, saturation and lightness into an XNA Color, while AABB and the extension
 * methods cover random points and range checks. Input.Update must run once per frame before
 * LeftMouseWentUp is asked.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Krab.Geometry;

namespace Krab
{
    public static class Input
    {
        /// <summary>
        /// Holds the state from the previous Update call, so the two fields are exactly one frame
        /// apart only if Update runs once per frame.
        /// </summary>
        static MouseState previousMouse;
        static MouseState mouse;

        public static void Update()
        {
            previousMouse = mouse;
            mouse = Mouse.GetState();
        }

        /// <summary>
        /// True only in the one frame where the left button goes from pressed to released; holding
        /// it down or leaving it up gives false.
        /// </summary>
        public static bool LeftMouseWentUp()
        {
            return previousMouse.LeftButton == ButtonState.Pressed && mouse.LeftButton == ButtonState.Released;
        }
    }

    public static class Extensions
    {
        public static Vector2 NextVector2(this Random random, Vector2 min, Vector2 max)
        {
            // Each component takes its own random fraction in [0,1), so the result is at least min
            // and below max on each axis.
            return min + (max - min) * new Vector2(random.NextSingle(), random.NextSingle());
        }

        public static bool IsBetween(this float value, float min, float max)
        {
            return min <= value && value <= max;
        }
    }
}

namespace Krab.Geometry
{
    public struct AABB
    {
        public Vector2 min;
        public Vector2 max;

        public static AABB Shrink(AABB box, Vector2 amount)
        {
            // Moves every side inward by amount: shrinking -240..240 by 148 leaves -92..92. An
            // amount over half the size leaves min above max.
            return new AABB { min = box.min + amount, max = box.max - amount };
        }
    }

    // Shows the world's origin at the centre of the viewport.
    public class Camera
    {
        public readonly AABB WorldBounds;

        public Camera(Viewport viewport)
        {
            // A 480x360 viewport gives halfSize (240,180) and bounds from (-240,-180) to
            // (240,180).
            Vector2 halfSize = new Vector2(viewport.Width, viewport.Height) / 2f;
            WorldBounds = new AABB { min = -halfSize, max = halfSize };
        }

        public Vector2 WorldToScreen(Vector2 position)
        {
            // Subtracting min moves world (0,0) to screen (240,180) in that viewport; Y grows
            // downward in both spaces.
            return position - WorldBounds.min;
        }
    }
}

namespace Krab.Graphics
{
    public struct HSLColor
    {
        float hue;
        float saturation;
        float lightness;

        public HSLColor(float hue, float saturation, float lightness)
        {
            this.hue = hue;
            this.saturation = saturation;
            this.lightness = lightness;
        }

        public float Hue
        {
            get { return hue; }
            set { hue = value % 360f; }
        }

        public Color Color
        {
            // The offsets 0, 8 and 4 give the red, green and blue channels of the formula below.
            get { return new Color(Channel(0f), Channel(8f), Channel(4f)); }
        }

        // The standard HSL-to-RGB rule, hue in degrees.
        float Channel(float n)
        {
            // For hue 0, saturation 1 and lightness 0.5: red has k 0, so the clamp gives -1 and
            // the channel 1; green has k 8, so the clamp gives 1 and the channel 0.
            float k = (n + hue / 30f) % 12f;
            float a = saturation * Math.Min(lightness, 1f - lightness);
            return lightness - a * Math.Clamp(Math.Min(k - 3f, 9f - k), -1f, 1f);
        }
    }

    public class Sprite
    {
        readonly Texture2D texture;

        public Vector2 Position;
        public Vector2 Origin;
        public float Rotation;
        public Color Color = Color.White;

        public Sprite(GraphicsDevice graphicsDevice, ContentManager content, string assetName)
        {
            texture = content.Load<Texture2D>(assetName);
        }

        public void Draw(Camera camera, SpriteBatch spriteBatch)
        {
            // Origin is in texture pixels and is also the pivot for Rotation, so it decides which
            // texel lands on Position.
            spriteBatch.Draw(texture, camera.WorldToScreen(Position), null, Color, Rotation, Origin, 1f, SpriteEffects.None, 0f);
        }
    }
}
