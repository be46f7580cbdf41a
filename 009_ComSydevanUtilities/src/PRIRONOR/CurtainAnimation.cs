using System.ComponentModel;

namespace PRIRONOR
{
    /// <summary>
    /// Hides on the first step, so AnimationDuration has no effect.
    /// </summary>
    class HideCurtain : CurtainAnimation
    {
        public void Begin(CurtainForm curtain)
        {
        }

        public void Animate(CurtainForm curtain, int step, int totalSteps)
        {
            // Stop animation and hide form
            curtain.Hide();
        }

        public void End(CurtainForm curtain)
        {
        }
    }

    class FadeCurtain : CurtainAnimation
    {
        public void Begin(CurtainForm curtain)
        {
        }

        public void Animate(CurtainForm curtain, int step, int totalSteps)
        {

            try
            {
                // Fading out
                curtain.Opacity = 1.0 - (double)step / (double)totalSteps;
            }
            catch (Win32Exception)
            {
            }
        }

        public void End(CurtainForm curtain)
        {
            try
            {
                curtain.Opacity = 0;
            }
            catch (Win32Exception)
            {
            }
        }
    }
}
