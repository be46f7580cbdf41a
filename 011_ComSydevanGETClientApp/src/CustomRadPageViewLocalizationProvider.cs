/*
 * Supplies texts for the page-view control's built-in strings. Each known string id is mapped to a
 * translation key, and that key is looked up in the translation dictionary.
 */
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Com.Sydevan.GET.ConfigurationLayer;

namespace Com.Sydevan.GET.ClientApp
{
  class CustomRadPageViewLocalizationProvider : RadPageViewLocalizationProvider
  {
    public override string GetLocalizedString(string id)
    {
      // Ids are matched exactly and with case, as a switch on a string does.
      switch (id)
      {
        case "AddRemoveButtonsItemCaption":
          return _T("m_RPV_AddRemoveButtons");
        case "CloseButton":
          return _T("m_RPV_TTCloseButton");
        case "CloseSelectedPageCaption":
          return _T("m_RPV_CloseSelectedPage");
        case "ItemCloseButton":
          return _T("m_RPV_TTCloseItem");
        case "ItemListButton":
          return _T("m_RPV_ItemList");
        case "LeftScrollButton":
          return _T("m_RPV_TTLeftScroll");
        case "NewItemTooltipText":
          return _T("m_RPV_TTNewItem");
        case "RightScrollButton":
          return _T("m_RPV_TTRightScroll");
        case "ScrollStripLeftCaption":
          return _T("m_RPV_LeftScrollStrip");
        case "ScrollStripRightCaption":
          return _T("m_RPV_RightScrollStrip");
        case "ShowFewerButtonsItemCaption":
          return _T("m_RPV_ShowFewerButtons");
        case "ShowMoreButtonsItemCaption":
          return _T("m_RPV_ShowMoreButtons");
        default:
          // An id with no mapping is returned as it is, so the control shows the raw id rather
          // than an empty text.
          return id;
      }
    }

    /// <summary>
    /// Every mapped id goes through this single lookup.
    /// </summary>
    private string _T(string s) { return TranslationDictionary.TranslateKey(s); }

  }
}
