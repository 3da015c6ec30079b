/*
 * Bounces a rotating sprite around the window, leaving drawing to a subclass. The constructor sets
 * the window size and content folder. LoadContent builds the camera, a smaller bounding box inside
 * its world bounds, and the sprite at a random spot within that box. Each Update reads input,
 * advances the hue, moves the sprite, reverses its direction when it leaves the box, and spins it.
 * Releasing the left mouse button toggles hue tinting.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Krab;
using Krab.Geometry;

namespace TestGame
{
    public class TestGameCommon : Game
    {
        public static readonly Random Random = new Random();

        const float colorSpinSpeed = 237f;
        const float moveSpeed = 130f;
        const float rotateSpeed = 2f;

        protected static Color clearColor = new Color(249, 249, 249);

        protected GraphicsDeviceManager graphics;
        protected Camera camera;
        protected Krab.Graphics.Sprite sprite;

        Krab.Graphics.HSLColor hslColor = new Krab.Graphics.HSLColor(0.0f, 1.0f, 0.5f);
        bool coloring;

        /// <summary>
        /// A normalized diagonal of about (0.707, 0.707), so at moveSpeed 130 the sprite covers 130
        /// units per second, about 92 on each axis.
        /// </summary>
        Vector2 direction = Vector2.Normalize(Vector2.One);

        AABB bounds;

        public TestGameCommon()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 360;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            camera = new Camera(GraphicsDevice.Viewport);
            bounds = AABB.Shrink(camera.WorldBounds, new Vector2(150f));

            sprite = new Krab.Graphics.Sprite(GraphicsDevice, Content, "CatGirl");
            sprite.Origin = new Vector2(51f,100f);
            sprite.Position = Random.NextVector2(bounds.min, bounds.max);
            base.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            Input.Update();
            if (Input.LeftMouseWentUp())
            {
                coloring = !coloring;
                if (!coloring)
                {
                    sprite.Color = Color.White;
                }
            }

            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The hue advances even while tinting is off, so tinting resumes at a shifted hue.
            hslColor.Hue += colorSpinSpeed * dt;
            if (coloring)
            {
                sprite.Color = hslColor.Color;
            }

            // Move and bounce off walls
            sprite.Position += (direction * moveSpeed * dt);

            // Position is not clamped; flipping the component carries the sprite back inside on
            // following frames.
            if (!sprite.Position.X.IsBetween(bounds.min.X, bounds.max.X))
                direction.X *= -1f;

            if (!sprite.Position.Y.IsBetween(bounds.min.Y, bounds.max.Y))
                direction.Y *= -1f;

            // Rotate
            sprite.Rotation += rotateSpeed * dt;
            sprite.Rotation = MathHelper.WrapAngle(sprite.Rotation);

            base.Update(gameTime);
        }
    }
}
