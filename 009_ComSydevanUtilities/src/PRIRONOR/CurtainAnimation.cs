using System.ComponentModel;

namespace PRIRONOR
{
    /// <summary>
    /// A way of hiding a CurtainForm: Begin once, Animate on each step of the timer, End at the last.
    /// </summary>
    public interface CurtainAnimation
    {
        void Begin(CurtainForm curtain);
        void Animate(CurtainForm curtain, int step, int totalSteps);
        void End(CurtainForm curtain);
    }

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
