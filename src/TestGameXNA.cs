/*
 * Adds drawing: once the base class has loaded content, a SpriteBatch is created, and each frame
 * clears to the light gray background and draws the sprite through the camera.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Krab.Geometry;

namespace TestGame
{
    public class TestGameXNA : TestGameCommon
    {
        SpriteBatch sb;

        protected override void LoadContent()
        {
            base.LoadContent();
            sb = new SpriteBatch(GraphicsDevice);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(clearColor);
            base.Draw(gameTime);

            sb.Begin();
            sprite.Draw(camera, sb);
            sb.End();
        }
    }
}
