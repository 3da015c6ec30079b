/*
 * Runs the game once with mouse presses sent through xdotool, and records the sprite's position,
 * rotation and colour after every update, plus the last drawn back buffer. A single static run
 * serves every test. The tests then check the drawn pixels, the per-frame movement and spin, the
 * colour toggled by each release, and the HSL conversion.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Xna.Framework;
using Xunit;

using Krab.Graphics;

namespace TestGame.Tests
{
    // Runs the game as Program does, clicking at frames 0 and 20, and keeps what it shows.
    public class Recording : TestGameXNA
    {
        public List<Vector2> Positions = new List<Vector2>();
        public List<float> Rotations = new List<float>();
        public List<Color> Colors = new List<Color>();
        public Color[] Pixels = new Color[480 * 360];
        public Vector2 DrawnAt;

        public Recording()
        {
            // Run blocks until Exit, so the whole recording finishes inside the constructor.
            Run();
        }

        protected override void Update(GameTime gameTime)
        {
            // The number of recorded colours is the frame index, so index n in each list holds the
            // values after update n.
            int frame = Colors.Count;
            if (frame == 0 || frame == 20)
                Process.Start("xdotool", $"mousemove {Window.ClientBounds.Center.X} {Window.ClientBounds.Center.Y} mousedown 1").WaitForExit();
            if (frame == 5 || frame == 25)
                Process.Start("xdotool", "mouseup 1").WaitForExit();
            base.Update(gameTime);
            Positions.Add(sprite.Position);
            Rotations.Add(sprite.Rotation);
            Colors.Add(sprite.Color);
            if (frame == 150)
                Exit();
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            // Pixels is overwritten every frame, so it ends holding the last drawn frame, matched
            // by DrawnAt.
            GraphicsDevice.GetBackBufferData(Pixels);
            DrawnAt = sprite.Position;
        }
    }

    public class GameTests
    {
        static readonly Recording game = new Recording();

        [Fact]
        public void DrawsSpriteAboutItsOriginOnClearedWindow()
        {
            Assert.Equal(new Color(249, 249, 249), game.Pixels[0]);
            // The world's origin shows at the window's centre; the grey sprite turns about its position.
            Point centre = (game.DrawnAt + new Vector2(240f, 180f)).ToPoint();
            // These test 45 pixels left, right, up and down; 45*480 skips 45 rows.
            foreach (int offset in new[] { 0, 45, -45, 45 * 480, -45 * 480 })
                Assert.Equal(new Color(128, 128, 128), game.Pixels[centre.Y * 480 + centre.X + offset]);
        }

        [Fact]
        public void MovesAt130InsideShrunkBoundsAndSpinsAt2WithinPi()
        {
            for (int frame = 1; frame <= 150; frame++)
            {
                Assert.InRange(game.Positions[frame].X, -92f, 92f);
                Assert.InRange(game.Positions[frame].Y, -32f, 32f);
                // The expected step is 130 per second over a sixtieth of a second, about 2.167,
                // compared to three decimals.
                Assert.Equal(130f / 60f, Vector2.Distance(game.Positions[frame], game.Positions[frame - 1]), 3);
                Assert.InRange(game.Rotations[frame], -MathF.PI, MathF.PI);
                // WrapAngle keeps the step at 2/60 even when the rotation wraps from π to -π.
                Assert.Equal(2f / 60f, MathHelper.WrapAngle(game.Rotations[frame] - game.Rotations[frame - 1]), 3);
            }
        }

        [Fact]
        public void ReleaseTogglesHueCycle()
        {
            // Frame 4 comes before the first release, so the colour is still white; frames 15 and
            // 16 differ as the hue moves; the second release at 25 brings back white by frame 40.
            Assert.Equal(Color.White, game.Colors[4]);
            Assert.NotEqual(Color.White, game.Colors[15]);
            Assert.NotEqual(game.Colors[15], game.Colors[16]);
            Assert.Equal(Color.White, game.Colors[40]);
        }

        [Fact]
        public void HslTurnsHueIntoRgb()
        {
            Assert.Equal(Color.Red, new HSLColor(0f, 1f, 0.5f).Color);
            Assert.Equal(Color.Lime, new HSLColor(120f, 1f, 0.5f).Color);
        }
    }
}
