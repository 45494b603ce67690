/*
 * Abstract base for HUD panel components. It stores the data HudViewContainer reads to lay out a
 * panel: the component's relative width share, which panel it sits in, and whether it is a taller
 * feature. On touch it plays the shared menu sound before the subclass acts. AnimateIn slides
 * top-panel components down and bottom-panel components up into their OriginalBounds.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WordSlide.Animation;
using WordSlide.Animation.Animations;
using WordSlide.Animation.Interpolators;
using WordSlide.Sound;

namespace WordSlide
{
    namespace Hud
    {
        internal abstract class HudComponentView : ViewBase
        {
            internal enum PanelPosition { TOP, BOTTOM };
            internal bool IsFeature;
            internal PanelPosition PanelPos;
            /// <summary>
            /// Fill is a relative weight, not a fraction. The container divides it by the sum of
            /// all Fills in the same panel.
            /// </summary>
            internal float Fill = 1f;

            internal HudComponentView(float fill, PanelPosition panelPos)
            {
                Fill = fill;
                PanelPos = panelPos;
            }

            internal override void ViewTouched()
            {
                base.ViewTouched();
                SoundController.Play(SoundController.SoundType.MENU_OPTION);
            }

            public override void AnimateIn()
            {
                base.AnimateIn();

                if (PanelPos == PanelPosition.TOP)
                {
                    AnimationController.AddAnimation(new SlideInDownAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT, 0f));
                }

                else
                {
                    AnimationController.AddAnimation(new SlideInUpAnimation(this, OriginalBounds, new DecelerateInterpolator(), AnimationBase.DurationType.SHORT, 0f));
                }
            }

            public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
            {
                
            }
        }
    }
}
