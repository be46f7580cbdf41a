namespace Com.Sydevan.GET.MessagingLayer.Mail
{
    /// <summary>
    /// The mail sender class that <see cref="SendMail"/> loads from a plug-in assembly implements this.
    /// </summary>
    public interface IMailSender
    {
    }
}
