/*
 * Supplies the text for the Telerik RadGridView's built-in filter menus, context menus, dialogs
 * and tooltips from the application's own translation resources. The grid asks for each string
 * through the GetLocalizedString override, passing a resource id. A single switch maps each
 * recognised id to an application resource key, and the private _T helper resolves that key
 * through TranslationDictionary.TranslateKey. An id with no matching case is written to the trace
 * log as a minor problem and then handed to the base provider, so the grid still receives text.
 * The class keeps no state, so every lookup is independent of earlier calls.
 */
using System.Linq;
using Telerik.WinControls.UI.Localization;
using Com.Sydevan.GET.ConfigurationLayer;
using Com.Sydevan.GET.AdminLayer;

namespace Com.Sydevan.GET.ClientApp.Controls
{
    /// <summary>
    /// Specific Telerik localization provider so that we can translate it
    /// with appropriate GET server/client resource keys.
    /// </summary>
    internal class DashboardLocalizationProvider : RadGridLocalizationProvider
    {
        /// <summary>
        /// Every mapped case except the three expression-editor operator buttons goes through this
        /// helper, so a change to how keys are resolved only has to be made here; the result is
        /// whatever TranslateKey returns for the key, passed back unchanged.
        /// </summary>
        private static string _T( string s )
        {
            return TranslationDictionary.TranslateKey( s );
        }

        /// <summary>
        /// Implements <see cref="RadGridLocalizationProvider.GetLocalizedString(string)"/>
        /// method. Overriden. 
        /// </summary>
        /// <param name="id">Resource key.</param>
        public override string GetLocalizedString( string id )
        {
            // Ids are matched by exact, case-sensitive string comparison, so an id spelled
            // differently from the one the grid requests drops to the default branch. Many
            // application keys serve several ids (m_OK, for example, is used by the custom filter
            // dialog, the filter menu, conditional formatting and the expression editor), so
            // editing one resource text changes every one of those labels at once.
            switch( id )
            {
                // FILTERING
                case "FilterFunctionsBetween": return _T( "m_rgv_Between" );
                // FilterFunctionsBetween and FilterFunctionsCustom are spelled with "Functions"
                // while the other ids in this group use "Function", and because matching is exact
                // a requested id must use exactly the spelling written in its case.
                case "FilterFunctionContains": return _T( "m_rgv_Contains" );
                case "FilterFunctionDoesNotContain": return _T( "m_rgv_Doesnotcontain" );
                case "FilterFunctionEndsWith": return _T( "m_rgv_Endswith" );
                case "FilterFunctionEqualTo": return _T( "m_rgv_Equals" );
                case "FilterFunctionGreaterThan": return _T( "m_rgv_Greaterthan" );
                case "FilterFunctionGreaterThanOrEqualTo": return _T( "m_rgv_Greaterthanorequalto" );
                case "FilterFunctionIsEmpty": return _T( "m_rgv_Isempty" );
                case "FilterFunctionIsNull": return _T( "m_rgv_Isnull" );
                case "FilterFunctionLessThan": return _T( "m_rgv_Lessthan" );
                case "FilterFunctionLessThanOrEqualTo": return _T( "m_rgv_Lessthanorequalto" );
                case "FilterFunctionNoFilter": return _T( "m_rgv_Nofilter" );
                case "FilterFunctionNotBetween": return _T( "m_rgv_Notbetween" );
                case "FilterFunctionNotEqualTo": return _T( "m_rgv_Notequalto" );
                case "FilterFunctionNotIsEmpty": return _T( "m_rgv_Isnotempty" );
                case "FilterFunctionNotIsNull": return _T( "m_rgv_Isnotnull" );
                case "FilterFunctionStartsWith": return _T( "m_rgv_Startswith" );
                case "FilterFunctionsCustom": return _T( "m_rgv_Custom" );

                // The operator ids mostly reuse the function keys above, but IsLike, NotIsLike,
                // IsContainedIn and NotIsContainedIn exist only in this group and have their own
                // keys.
                case "FilterOperatorBetween": return _T( "m_rgv_Between" );
                case "FilterOperatorContains": return _T( "m_rgv_Contains" );
                case "FilterOperatorDoesNotContain": return _T( "m_rgv_Doesnotcontain" );
                case "FilterOperatorEndsWith": return _T( "m_rgv_Endswith" );
                case "FilterOperatorEqualTo": return _T( "m_rgv_Equals" );
                case "FilterOperatorGreaterThan": return _T( "m_rgv_Greaterthan" );
                case "FilterOperatorGreaterThanOrEqualTo": return _T( "m_rgv_Greaterthanorequalto" );
                case "FilterOperatorIsEmpty": return _T( "m_rgv_Isempty" );
                case "FilterOperatorIsNull": return _T( "m_rgv_Isnull" );
                case "FilterOperatorLessThan": return _T( "m_rgv_Lessthan" );
                case "FilterOperatorLessThanOrEqualTo": return _T( "m_rgv_Lessthanorequalto" );
                case "FilterOperatorNoFilter": return _T( "m_rgv_Nofilter" );
                case "FilterOperatorNotBetween": return _T( "m_rgv_Notbetween" );
                // NotEqualTo, NotIsEmpty and NotIsNull resolve here to m_rgv_Notequals,
                // m_rgv_Notempty and m_rgv_Notnull, whereas the matching function ids use
                // m_rgv_Notequalto, m_rgv_Isnotempty and m_rgv_Isnotnull, so a wording change must
                // be made under both keys for the two lists to show the same text.
                case "FilterOperatorNotEqualTo": return _T( "m_rgv_Notequals" );
                case "FilterOperatorNotIsEmpty": return _T( "m_rgv_Notempty" );
                case "FilterOperatorNotIsNull": return _T( "m_rgv_Notnull" );
                case "FilterOperatorStartsWith": return _T( "m_rgv_Startswith" );
                case "FilterOperatorIsLike": return _T( "m_rgv_Like" );
                case "FilterOperatorNotIsLike": return _T( "m_rgv_NotLike" );
                case "FilterOperatorIsContainedIn": return _T( "m_rgv_ContainedIn" );
                case "FilterOperatorNotIsContainedIn": return _T( "m_rgv_NotContainedIn" );
                case "FilterOperatorCustom": return _T( "m_rgv_Custom" );

                // The custom filter dialog reuses the general m_OK, m_Cancel, m_True, m_False and
                // m_operator_ keys, so its labels follow whatever text those shared keys hold.
                case "CustomFilterMenuItem": return _T( "m_rgv_Custom" );
                // An empty key is passed to TranslateKey rather than falling through to the base
                // provider, so this caption comes from the dictionary's handling of that key and
                // not from the grid's default text; the same pattern recurs for several
                // conditional-formatting labels, condition phrases and expression tooltips below.
                case "CustomFilterDialogCaption": return _T( "" );
                case "CustomFilterDialogLabel": return _T( "m_rgv_ShowRowsWhere" );
                case "CustomFilterDialogRbAnd": return _T( "m_operator_And" );
                case "CustomFilterDialogRbOr": return _T( "m_operator_Or" );
                case "CustomFilterDialogBtnOk": return _T( "m_OK" );
                case "CustomFilterDialogBtnCancel": return _T( "m_Cancel" );
                case "CustomFilterDialogCheckBoxNot": return _T( "m_operator_Not" );
                case "CustomFilterDialogTrue": return _T( "m_True" );
                case "CustomFilterDialogFalse": return _T( "m_False" );

                // The Null and NotNull selections reuse the IsNull and IsNotNull function keys, so
                // the filter menu entries and the filter functions display identical text.
                case "FilterMenuAvailableFilters": return _T( "m_rgv_AvailableFilters" );
                case "FilterMenuSearchBoxText": return _T( "m_rgv_SearchBoxText" );
                case "FilterMenuClearFilters": return _T( "m_rgv_ClearFilter" );
                case "FilterMenuButtonOK": return _T( "m_OK" );
                case "FilterMenuButtonCancel": return _T( "m_Cancel" );
                case "FilterMenuSelectionAll": return _T( "m_All" );
                case "FilterMenuSelectionAllSearched": return _T( "m_rgv_AllSearchResult" );
                case "FilterMenuSelectionNull": return _T( "m_rgv_Isnull" );
                case "FilterMenuSelectionNotNull": return _T( "m_rgv_Isnotnull" );
                // Some ids here and below are English phrases rather than identifiers, such as
                // this one, "Rule applies on:", "Condition" and the bracketed condition phrases;
                // they only match when the requested id is identical character for character,
                // punctuation and brackets included.
                case "Filter by specific dates:": return _T( "m_rgv_FilterByDates" );

                // Only these three relative-date functions are mapped; any other date function id
                // reaches the default branch and is logged.
                case "FilterFunctionToday": return _T( "m_rgv_Today" );
                case "FilterFunctionYesterday": return _T( "m_rgv_Yesterday" );
                case "FilterFunctionDuringLast7days": return _T( "m_rgv_Last7Days" );

                // The logical and composite operators share m_operator_And, m_operator_Or and
                // m_operator_Not with the custom filter dialog's radio buttons and check box.
                case "FilterLogicalOperatorAnd": return _T( "m_operator_And" );
                case "FilterLogicalOperatorOr": return _T( "m_operator_Or" );

                case "FilterCompositeNotOperator": return _T( "m_operator_Not" );

                // MENU ITEMS FOR COMMAND BAR & CONTEXT MENU
                case "DeleteRowMenuItem": return _T( "m_rgv_DeleteRow" );
                // The clipboard and edit items further down (Paste, Edit, Clear, Copy, Cut) use
                // general keys without the m_rgv_ prefix instead of grid-specific ones.
                case "SortAscendingMenuItem": return _T( "m_rgv_SortAscending" );
                case "SortDescendingMenuItem": return _T( "m_rgv_SortDescending" );
                case "ClearSortingMenuItem": return _T( "m_rgv_ClearSorting" );
                case "ConditionalFormattingMenuItem": return _T( "m_rgv_ConditionalFormatting" );
                case "GroupByThisColumnMenuItem": return _T( "m_rgv_GroupByThisCol" );
                case "UngroupThisColumn": return _T( "m_rgv_UngroupThisCol" );
                case "ColumnChooserMenuItem": return _T( "m_rgv_ColumnChooser" );
                case "HideMenuItem": return _T( "m_rgv_HideColumn" );
                case "HideGroupMenuItem": return _T( "m_rgv_HideGroup" );
                case "UnpinMenuItem": return _T( "m_rgv_UnpinColumn" );
                case "UnpinRowMenuItem": return _T( "m_rgv_UnpinRow" );
                // PinMenuItem maps to m_rgv_Pinnedstate, while each PinAt item has its own
                // position-specific key.
                case "PinMenuItem": return _T( "m_rgv_Pinnedstate" );
                case "PinAtLeftMenuItem": return _T( "m_rgv_PinLeft" );
                case "PinAtRightMenuItem": return _T( "m_rgv_PinRight" );
                case "PinAtBottomMenuItem": return _T( "m_rgv_PinBottom" );
                case "PinAtTopMenuItem": return _T( "m_rgv_PinTop" );
                case "BestFitMenuItem": return _T( "m_rgv_BestFit" );
                case "PasteMenuItem": return _T( "m_Paste" );
                case "EditMenuItem": return _T( "m_Edit" );
                case "ClearValueMenuItem": return _T( "m_Clear" );
                case "CopyMenuItem": return _T( "m_Copy" );
                case "CutMenuItem": return _T( "m_Cut" );
                case "AddNewRowString": return _T( "m_rgv_ClickToAddRow" );

                // CONDITIONAL FORMATTING DIALOG
                case "ConditionalFormattingSortAlphabetically": return _T( "m_rgv_SortColsAlpha" );
                // The caption and the column label are sent as empty keys, in the same way as
                // CustomFilterDialogCaption above.
                case "ConditionalFormattingCaption": return _T( "" );
                case "ConditionalFormattingLblColumn": return _T( "" );
                case "ConditionalFormattingLblName": return _T( "m_rgv_Rulename" );
                case "ConditionalFormattingLblType": return _T( "m_rgv_Cellvalue" );
                case "ConditionalFormattingLblValue1": return _T( "m_rgv_Value1" );
                case "ConditionalFormattingLblValue2": return _T( "m_rgv_Value2" );
                case "ConditionalFormattingGrpConditions": return _T( "m_rgv_Rules" );
                case "ConditionalFormattingGrpProperties": return _T( "m_rgv_RuleProps" );
                case "ConditionalFormattingChkApplyToRow": return _T( "m_rgv_ApplyFormatting" );
                case "ConditionalFormattingChkApplyOnSelectedRows": return _T( "m_rgv_ApplyFormattingSelected" );
                case "ConditionalFormattingBtnAdd": return _T( "m_rgv_Addnewrule" );
                case "ConditionalFormattingBtnRemove": return _T( "m_Remove" );
                case "ConditionalFormattingBtnOK": return _T( "m_OK" );
                case "ConditionalFormattingBtnCancel": return _T( "m_Cancel" );
                case "ConditionalFormattingBtnApply": return _T( "m_Apply" );
                case "Rule applies on:": return _T( "m_rgv_Ruleappliesto" );
                case "Condition": return _T( "m_rgv_Condition" );
                case "Expression": return _T( "m_rgv_Expression" );
                case "[Choose one]": return _T( "m_rgv_ChooseOne" );
                // Among the condition phrases, only equals, does not contain and the four
                // greater-than and less-than comparisons have keys; is not equal to, starts with,
                // ends with, contains and both between phrases pass an empty key.
                case "equals to [Value1]": return _T( "m_rgv_EqualsV1" );
                case "is not equal to [Value1]": return _T( "" );
                case "starts with [Value1]": return _T( "" );
                case "ends with [Value1]": return _T( "" );
                case "contains [Value1]": return _T( "" );
                case "does not contain [Value1]": return _T( "m_rgv_NotContainsV1" );
                case "is greater than [Value1]": return _T( "m_rgv_GTV1" );
                case "is greater than or equal [Value1]": return _T( "m_rgv_GTEQV1" );
                case "is less than [Value1]": return _T( "m_rgv_LTV1" );
                case "is less than or equal to [Value1]": return _T( "m_rgv_LTEQV1" );
                case "is between [Value1] and [Value2]": return _T( "" );
                case "is not between [Value1] and [Value1]": return _T( "" );
                case "ConditionalFormattingLblFormat": return _T( "m_Format" );
                case "ConditionalFormattingBtnExpression": return _T( "m_rgv_Expressioneditor" );
                // The expression text box shares m_rgv_Expression with the Expression condition
                // label and with ExpressionMenuItem, so all three show the same word.
                case "ConditionalFormattingTextBoxExpression": return _T( "m_rgv_Expression" );
                case "ConditionalFormattingPropertyGridCaseSensitive": return _T( "m_rgv_CaseSensitive" );
                case "ConditionalFormattingPropertyGridCellBackColor": return _T( "m_rgv_CellBackColor" );
                case "ConditionalFormattingPropertyGridCellForeColor": return _T( "m_rgv_CellForeColor" );
                case "ConditionalFormattingPropertyGridEnabled": return _T( "m_Enabled" );
                case "ConditionalFormattingPropertyGridRowBackColor": return _T( "m_rgv_RowBackColor" );
                case "ConditionalFormattingPropertyGridRowForeColor": return _T( "m_rgv_RowForeColor" );
                case "ConditionalFormattingPropertyGridRowTextAlignment": return _T( "m_rgv_RowTextAlignment" );
                case "ConditionalFormattingPropertyGridTextAlignment": return _T( "m_rgv_TextAlignment" );
                // Each Description id reuses the key of its matching property-grid label, so a
                // property's description shows the same text as its name.
                case "ConditionalFormattingPropertyGridCaseSensitiveDescription": return _T( "m_rgv_CaseSensitive" );
                case "ConditionalFormattingPropertyGridCellBackColorDescription": return _T( "m_rgv_CellBackColor" );
                case "ConditionalFormattingPropertyGridCellForeColorDescription": return _T( "m_rgv_CellForeColor" );
                case "ConditionalFormattingPropertyGridEnabledDescription": return _T( "m_Enabled" );
                case "ConditionalFormattingPropertyGridRowBackColorDescription": return _T( "m_rgv_RowBackColor" );
                case "ConditionalFormattingPropertyGridRowForeColorDescription": return _T( "m_rgv_RowForeColor" );
                case "ConditionalFormattingPropertyGridRowTextAlignmentDescription": return _T( "m_rgv_RowTextAlignment" );
                case "ConditionalFormattingPropertyGridTextAlignmentDescription": return _T( "m_rgv_TextAlignment" );
                case "ConditionalFormattingItem": return _T( "m_rgv_CFItem" );
                case "InvalidParameters": return _T( "m_rgv_InvalidParameters" );
                case "PleaseSelectValidCellValue": return _T( "m_rgv_SelectValidCellValue" );
                case "PleaseSetValidCellValue": return _T( "m_rgv_SetValidCellValue" );
                case "PleaseSetValidCellValues": return _T( "m_rgv_SetValidCellValue_p" );
                case "PleaseSetValidExpression": return _T( "m_rgv_SetValidExpression" );

                // COLUMN CHOOSER DIALOG
                case "ColumnChooserFormCaption": return _T( "m_rgv_ColumnChooserCaption" );
                case "ColumnChooserFormMessage": return _T( "m_rgv_ColumnChooserMessage" );

                // GROUPING PANEL
                case "GroupingPanelDefaultMessage": return _T( "m_rgv_GroupingPanelMessage" );
                case "GroupingPanelHeader": return _T( "m_rgv_Groupby" );

                // NODATATEXT
                case "NoDataText": return _T( "m_rgv_NoData" );

                // COMPOSITEFILTER FORM
                case "CompositeFilterFormErrorCaption": return _T( "m_rgv_FilterErrorCaption" );
                case "CompositeFilterFormInvalidFilter": return _T( "m_rgv_InvalidFilterMessage" );

                // EXPRESSIONEDITOR DIALOG
                // TITLE
                case "ExpressionMenuItem": return _T( "m_rgv_Expression" );
                case "ExpressionFormTitle": return _T( "m_rgv_ExpressionBuilderCaption" );
                // GROUP BOX CAPTIONS
                case "ExpressionFormFunctions": return _T( "m_rgv_Functions" );
                case "ExpressionFormFunctionsText": return _T( "m_rgv_Text" );
                case "ExpressionFormFunctionsAggregate": return _T( "m_rgv_Aggregate" );
                case "ExpressionFormFunctionsDateTime": return _T( "m_rgv_DateTime" );
                case "ExpressionFormFunctionsLogical": return _T( "m_rgv_Logical" );
                case "ExpressionFormFunctionsMath": return _T( "m_rgv_Math" );
                case "ExpressionFormFunctionsOther": return _T( "m_rgv_Other" );
                case "ExpressionFormOperators": return _T( "m_rgv_Operators" );
                case "ExpressionFormConstants": return _T( "m_rgv_Constants" );
                case "ExpressionFormFields": return _T( "m_rgv_Fields" );
                case "ExpressionFormDescription": return _T( "m_rgv_Description" );
                case "ExpressionFormResultPreview": return _T( "m_rgv_Resultpreview" );
                // TOOL TIPS
                case "ExpressionFormTooltipPlus": return _T( "" );
                // The Plus, Minus, Multiply, Equal and NotEqual tooltips pass an empty key, while
                // the remaining operator tooltips resolve m_rgv_tt_ keys.
                case "ExpressionFormTooltipMinus": return _T( "" );
                case "ExpressionFormTooltipMultiply": return _T( "" );
                case "ExpressionFormTooltipDivide": return _T( "m_rgv_tt_Divide" );
                case "ExpressionFormTooltipModulo": return _T( "m_rgv_tt_Modulo" );
                case "ExpressionFormTooltipEqual": return _T( "" );
                case "ExpressionFormTooltipNotEqual": return _T( "" );
                case "ExpressionFormTooltipLess": return _T( "m_rgv_tt_Less" );
                case "ExpressionFormTooltipLessOrEqual": return _T( "m_rgv_tt_LessOrEqual" );
                case "ExpressionFormTooltipGreaterOrEqual": return _T( "m_rgv_tt_GreaterOrEqual" );
                case "ExpressionFormTooltipGreater": return _T( "m_rgv_tt_Greater" );
                case "ExpressionFormTooltipAnd": return _T( "m_rgv_tt_LogicalAnd" );
                case "ExpressionFormTooltipOr": return _T( "m_rgv_tt_LogicalOr" );
                case "ExpressionFormTooltipNot": return _T( "m_rgv_tt_LogicalNot" );
                // BUTTONS
                case "ExpressionFormAndButton": return string.Empty;
                // The And, Or and Not buttons return string.Empty directly without calling _T, so
                // these three are the only mapped ids whose text never depends on the translation
                // dictionary.
                case "ExpressionFormOrButton": return string.Empty;
                case "ExpressionFormNotButton": return string.Empty;
                case "ExpressionFormOKButton": return _T( "m_OK" );
                case "ExpressionFormCancelButton": return _T( "m_Cancel" );

                // The id is logged before the base call, so the missing mapping is recorded even
                // if the base lookup throws; nothing caches the outcome, so an unmapped id is
                // logged again on every request. The method then returns whatever the base
                // RadGridLocalizationProvider supplies for that id.
                default:
                    TraceLog.Append( Severity.PROBLEM_MINOR,
                                       "Localization provider for RadGridView doesn't implement translation for ID \"{0}\"",
                                        id );
                    return base.GetLocalizedString( id );
            }
        }
    }
}
