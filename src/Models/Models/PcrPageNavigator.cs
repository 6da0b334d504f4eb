/*
 * Finds and changes the page groups and pages of one document's main page. Every lookup reads the
 * document's MainPage, cast to IPcrMainPage, afresh on each call, so MainPage must be set to such
 * a page first. Groups are matched by GroupName and pages by PageUri, and the first match wins.
 * Each public change returns the navigator, so calls can be chained, e.g. HiddenPage then
 * ShowGroup. Most methods do nothing when the group or page is missing, but Navigate expects both
 * to exist.
 */
using PellaRa.BridaRa.View.Models.Enums;
using PellaRa.BridaRa.View.Models.Events;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.BridaRa.View.Models.Models
{
    /// <summary>
    /// 文書のページを導くことができる
    /// </summary>
    public class PcrPageNavigator
    {
        /// <summary>
        /// The owning document. Its MainPage is read lazily, so replacing the page is picked up.
        /// </summary>
        private PcrDocument document;

        /// <summary>
        /// Recomputed on every access. If MainPage is not an IPcrMainPage, the cast gives null and
        /// reading PageGroups throws NullReferenceException.
        /// </summary>
        private ICollection<PageGroup> pageGroups { get { return (document.MainPage as IPcrMainPage).PageGroups; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="doc"></param>
        public PcrPageNavigator(PcrDocument doc)
        {
            this.document = doc;
        }

        /// <summary>
        /// ページグループをとる
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public PageGroup GetPageGroup(string groupName)
        {
            // Returns null when no group has the name; with duplicate names, the first group wins.
            return pageGroups.FirstOrDefault(g => g.GroupName == groupName);
        }

        /// <summary>
        /// をグループ執着
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        private ICollection<PageInfo> GetPages(string groupName)
        {
            var g = GetPageGroup(groupName);
            if (g != null)
            {
                return GetPageGroup(groupName).Pages;
            }
            return null;
        }

        /// <summary>
        /// ページを捜す
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="pageUri"></param>
        /// <returns></returns>
        private PageInfo GetPage(string groupName, string pageUri)
        {
            var gp = this.GetPageGroup(groupName);
            if (gp != null)
            {
                // Returns null for an unknown group or for a Uri that is not in the group.
                return GetPages(groupName).FirstOrDefault(p => p.PageUri == pageUri);
            }
            return null;
        }

        /// <summary>
        /// ページを表示する
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="pageUri"></param>
        /// <returns></returns>
        public PcrPageNavigator ShowPage(string groupName, string pageUri)
        {
            var page = GetPage(groupName, pageUri);
            if (page != null)
            {
                page.Visibility = true;
            }
            return this;
        }

        /// <summary>
        /// 隠れページ
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="pageUri"></param>
        /// <returns></returns>
        public PcrPageNavigator HiddenPage(string groupName, string pageUri)
        {
            var page = GetPage(groupName, pageUri);
            if (page != null)
            {
                page.Visibility = false;
                // The hidden page's Visibility is already false, so the search for a replacement
                // skips it. Example: pages A (checked), B (hidden) and C; hiding A leaves C
                // checked.
                if (page.IsChecked)
                {
                    // When the hidden page was checked, it is unchecked and the first visible page
                    // in the group is checked, both without a notification.
                    page.SetIsChecked(false);
                    var nextPage = GetPages(groupName).FirstOrDefault(p => p.Visibility);
                    if (nextPage != null)
                    {
                        nextPage.SetIsChecked(true);
                    }
                }
            }
            return this;
        }

        /// <summary>
        /// ページグループのページに行く
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="pageUri"></param>
        /// <returns></returns>
        public PcrPageNavigator Navigate(string groupName, string pageUri)
        {
            // Precondition: the group and the page must exist, since neither lookup here or below
            // is checked for null.
            if (!GetPageGroup(groupName).IsSelected) { GetPageGroup(groupName).IsSelected = true; }

            var pageGroup = GetPageGroup(groupName);
            // All pages are unchecked first and then the target is checked. Because IsChecked
            // skips equal values, navigating to the page that is already checked raises false and
            // then true for it.
            foreach (var p in pageGroup.Pages)
            {
                p.IsChecked = false;
            }


            GetPage(groupName, pageUri).IsChecked = true;
            return this;
        }

        /// <summary>
        /// ページの選択状態を設定
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="pageUri"></param>
        /// <param name="isCheck"></param>
        /// <returns></returns>
        public PcrPageNavigator SetCheckStatus(string groupName, string pageUri, bool isCheck)
        {
            var page = GetPage(groupName, pageUri);
            if (page != null)
            {
                // Silent: no IsChecked notification is raised, and the other pages in the group
                // are left unchanged.
                page.SetIsChecked(isCheck);
            }
            return this;
        }

        /// <summary>
        /// グループを表示する
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public PcrPageNavigator ShowGroup(string groupName)
        {
            var group = GetPageGroup(groupName);
            if (group != null)
            {
                group.GroupVisibility = true;
            }
            return this;
        }

        /// <summary>
        /// グループを非表示
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public PcrPageNavigator HiddenGroup(string groupName)
        {
            var group = GetPageGroup(groupName);
            if (group != null)
            {
                group.GroupVisibility = false;
            }
            return this;
        }

        /// <summary>
        /// 全体のページを有効にする
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public PcrPageNavigator EnableGroup(string groupName)
        {
            // Every page in the group is enabled, including hidden ones; checked state is left
            // alone.
            var i = 0;
            var group = GetPageGroup(groupName);
            if (group != null)
                for (i = 0; i < group.Pages.Count; i++) group.Pages.ElementAt(i).IsEnabled = true;

            return this;
        }

        /// <summary>
        ///　無効を全体ページ
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public PcrPageNavigator DisableGroup(string groupName)
        {
            var i = 0;
            var group = GetPageGroup(groupName);
            // Disabled pages keep their checked state; only DisablePage and
            // DisablePageThenCheckNextPage also uncheck.
            if (group != null)
                for (i = 0; i < group.Pages.Count; i++) group.Pages.ElementAt(i).IsEnabled = false;
            return this;
        }

        /// <summary>
        /// ページを無効にする
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="pageUri"></param>
        /// <returns></returns>
        public PcrPageNavigator DisablePage(string groupName, string pageUri)
        {
            var page = GetPage(groupName, pageUri);
            if (page != null)
            {
                page.IsEnabled = false;
                page.IsChecked = false;
            }
            return this;
        }

        /// <summary>
        /// ページを無効にして次のページを選択する
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="pageUri"></param>
        /// <returns></returns>
        public PcrPageNavigator DisablePageThenCheckNextPage(string groupName, string pageUri)
        {
            var page = GetPage(groupName, pageUri);
            if (page != null)
            {
                page.IsEnabled = false;
                page.IsChecked = false;
                // The replacement is the first enabled page in the group, which may come before
                // the disabled one, and visibility is not considered. Example: A disabled earlier,
                // B enabled, C being disabled: B is checked.
                var nextPage = GetPages(groupName).FirstOrDefault(p => p.IsEnabled);
                if (nextPage != null)
                {
                    nextPage.IsChecked = true;
                }
            }
            return this;
        }

        /// <summary>
        /// 他の文書ページの間を行く
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="groupName">グループ名</param>
        /// <param name="pageUri">ページURI</param>
        /// <returns></returns>
        public PcrPageNavigator NavigateToOtherDocument(PcrDocument doc, string groupName, string pageUri)
        {
            // Selects the other document and navigates it with that document's own navigator. This
            // navigator is returned, so chained calls keep acting on the original document.
            doc.IsSelected = true;
            doc.PcrPageNavigator.Navigate(groupName, pageUri);
            return this;
        }

        /// <summary>
        ///　今のページグループの名前
        /// </summary>
        /// <returns></returns>
        public string GetCurrentPageGroupName()
        {
            // The current group is the first one whose content is visible; the result is null when
            // there is none.
            var group = pageGroups.FirstOrDefault(x => x.GroupContentVisibility);
            if (group == null) return null;
            return group.GroupName;
        }
    }
}
