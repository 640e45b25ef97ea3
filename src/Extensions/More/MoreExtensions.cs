/*
 * Converts DateTime values between the local clock and the storage convention chosen by
 * EntityHelper.EntityDateTimeKind, and adds FreeSql helpers on IFreeSql and ISelect. LocalToEntity
 * and EntityToLocal work as a pair: both read the same global settings at call time, so a value
 * converted one way comes back when converted the other way while the settings stay unchanged. The
 * name-quoting helpers reach provider utilities through BaseDbProvider and return the input
 * untouched when those are unavailable. The Update and Insert helpers only set NoneParameter, and
 * the Where helpers fold several lambdas into one expression for a single Where call.
 */
using FreeSql;
using FreeSql.Internal.CommonProvider;
using LorvoVio.Utils.Extensions.StringExtension;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace LorvoVio.EntityBase.Extensions.More
{
    /// <summary>
    /// <see cref="DateTime"/> 相关扩展方法
    /// </summary>
    public static class MoreExtensions
    {
        /// <summary>
        /// 转换本地时间为实体时间，跟 <see cref="EntityHelper.EntityDateTimeKind"/> 的值对应
        /// </summary>
        /// <param name="localDateTime">本地时间</param>
        /// <returns></returns>
        public static DateTime LocalToEntity(this DateTime localDateTime)
        {
            // In Utc mode the input is treated as local wall time whatever Kind it carries, then
            // shifted to UTC: at UTC+8, 08:00 local becomes 00:00 UTC.
            if (EntityHelper.EntityDateTimeKind == DateTimeKind.Utc)
            {
                // Relabelling as Local before ToUniversalTime makes the local-to-UTC offset apply
                // even when the input is already marked Utc, since ToUniversalTime leaves Utc
                // values as they are.
                var ut = DateTime.SpecifyKind(localDateTime, DateTimeKind.Local).ToUniversalTime();

                // With the reset flag set, the shifted value keeps its UTC clock reading but is
                // marked Local, matching how NowForEntity stamps values in that mode.
                if (!EntityHelper.ResetEntityUTCDateTimeKindToLocal)
                    return ut;
                else
                    return DateTime.SpecifyKind(ut, DateTimeKind.Local);
            }
            else if (EntityHelper.EntityDateTimeKind == DateTimeKind.Local)
            {
                // Local storage applies no shift; only the Kind is set, so an input marked Utc
                // keeps its clock reading and is reinterpreted as local.
                return DateTime.SpecifyKind(localDateTime, DateTimeKind.Local);
            }

            // The remaining kind is Unspecified: the clock reading is kept and the value carries
            // no time-zone meaning.
            return DateTime.SpecifyKind(localDateTime, DateTimeKind.Unspecified);
        }

        /// <summary>
        /// 转换本地时间为实体时间，跟 <see cref="EntityHelper.EntityDateTimeKind"/> 的值对应
        /// </summary>
        /// <param name="localDateTime">本地时间</param>
        /// <returns></returns>
        public static DateTime? LocalToEntity(this DateTime? localDateTime)
            => localDateTime is DateTime d ? d.LocalToEntity() : null;

        /// <summary>
        /// 转换实体时间为本地时间，跟 <see cref="EntityHelper.EntityDateTimeKind"/> 的值对应
        /// </summary>
        /// <param name="entityDateTime">实体配置时间</param>
        /// <returns></returns>
        public static DateTime EntityToLocal(this DateTime entityDateTime)
        {
            // Reverses LocalToEntity: relabelling as Utc first also discards the Local label that
            // the reset flag adds, then the value is converted to local, so 00:00 becomes 08:00 at
            // UTC+8.
            if (EntityHelper.EntityDateTimeKind == DateTimeKind.Utc)
            {
                return DateTime.SpecifyKind(entityDateTime, DateTimeKind.Utc).ToLocalTime();
            }

            // In Local and Unspecified modes no offset is applied; the clock reading is kept and
            // marked Local.
            return DateTime.SpecifyKind(entityDateTime, DateTimeKind.Local);
        }

        /// <summary>
        /// 转换实体时间为本地时间，跟 <see cref="EntityHelper.EntityDateTimeKind"/> 的值对应
        /// </summary>
        /// <param name="entityDateTime">实体配置时间</param>
        /// <returns></returns>
        public static DateTime? EntityToLocal(this DateTime? entityDateTime)
            => entityDateTime is DateTime d ? d.EntityToLocal() : null;



        /// <summary>
        /// 为 <paramref name="name"/> 添加引引号，如果需要忽略大小写则先转大写或小写。
        /// </summary>
        /// <param name="fsql">Orm 操作接口</param>
        /// <param name="name">需要添加引用号的字符串</param>
        /// <returns></returns>
        public static string QuoteSqlName(this IFreeSql fsql, string name)
		{
			// Only a BaseDbProvider exposes InternalCommonUtils; any other IFreeSql gives null
			// here through the as cast.
			var fsqlp = fsql as BaseDbProvider;
			// Empty names, and providers without common utils, get the name back as given,
			// unquoted.
			if (name.IsNullOrEmpty() || fsqlp is null || fsqlp.InternalCommonUtils is null) return name;

			// The case is matched to the structure-sync settings before quoting so the quoted name
			// matches generated tables; upper runs last, so with both flags on the result is upper
			// case.
			if (fsql.CodeFirst.IsSyncStructureToLower) name = name.ToLower();
			if (fsql.CodeFirst.IsSyncStructureToUpper) name = name.ToUpper();

			// The quoting syntax comes from the provider, so the same name can be wrapped
			// differently on different databases.
			return fsqlp.InternalCommonUtils.QuoteSqlName(name);
		}

		/// <summary>
		/// 为 <paramref name="name"/> 去掉引引号，如果被忽略大小写化则先还原。
		/// </summary>
		/// <param name="fsql">Orm 操作接口</param>
		/// <param name="name">需要去掉引用号的字符串</param>
		/// <returns></returns>
		public static string TrimQuoteSqlName(this IFreeSql fsql, string name)
		{
			var fsqlp = fsql as BaseDbProvider;
			// Same guard as QuoteSqlName; no case change is made here, the provider only removes
			// the quotes.
			if (name.IsNullOrEmpty() || fsqlp is null || fsqlp.InternalCommonUtils is null) return name;

			return fsqlp.InternalCommonUtils.TrimQuoteSqlName(name);
		}

		/// <summary>
		/// 为参数 <paramref name="name"/> 添加引号，根据不同的数据库产品组装不同的格式。
		/// </summary>
		/// <param name="fsql">Orm 操作接口</param>
		/// <param name="name">需要添加引用号的字符串</param>
		/// <returns></returns>
		public static string QuoteParamterName(this IFreeSql fsql, string name)
		{
			var fsqlp = fsql as BaseDbProvider;
			// Same guard; the provider formats the name as a parameter in its own syntax, so the
			// result differs by database.
			if (name.IsNullOrEmpty() || fsqlp is null || fsqlp.InternalCommonUtils is null) return name;

			return fsqlp.InternalCommonUtils.QuoteParamterName(name);
		}


		#region 类型安全的 IUpdate IInsert

		/// <summary>
		/// 使用参数化的 [Update] 更新数据的方言操作对象
		/// </summary>
		public static IUpdate<TEntity> UpdateParamized<TEntity>(this IFreeSql fsql) where TEntity : class => fsql.Update<TEntity>().NoneParameter(false);
		/// <summary>
		/// 使用参数化的 [Update] 更新数据的方言操作对象
		/// <br/><paramref name="dywhere"/> 动态条件，如果值是数字类型视为更新主键
		/// </summary>
		public static IUpdate<TEntity> UpdateParamized<TEntity>(this IFreeSql fsql, object dywhere) where TEntity : class => fsql.Update<TEntity>(dywhere).NoneParameter(false);

		/// <summary>
		///  使用非参数化的 [Update] 更新数据的方言操作对象
		/// </summary>
		public static IUpdate<TEntity> UpdateNonParamized<TEntity>(this IFreeSql fsql) where TEntity : class => fsql.Update<TEntity>().NoneParameter(true);
		/// <summary>
		/// 使用非参数化的 [Update] 更新数据的方言操作对象
		/// <br/><paramref name="dywhere"/> 动态条件，如果值是数字类型视为更新主键
		/// </summary>
		public static IUpdate<TEntity> UpdateNonParamized<TEntity>(this IFreeSql fsql, object dywhere) where TEntity : class => fsql.Update<TEntity>(dywhere).NoneParameter(true);


		/// <summary>
		/// 使用参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertParamized<TEntity>(this IFreeSql fsql) where TEntity : class => fsql.Insert<TEntity>().NoneParameter(false);
		/// <summary>
		/// 使用参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertParamized<TEntity>(this IFreeSql fsql, TEntity source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(false);
		/// <summary>
		/// 使用参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertParamized<TEntity>(this IFreeSql fsql, TEntity[] source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(false);
		/// <summary>
		/// 使用参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertParamized<TEntity>(this IFreeSql fsql, List<TEntity> source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(false);
		/// <summary>
		/// 使用参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertParamized<TEntity>(this IFreeSql fsql, IEnumerable<TEntity> source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(false);


		/// <summary>
		/// 使用非参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertNonParamized<TEntity>(this IFreeSql fsql) where TEntity : class => fsql.Insert<TEntity>().NoneParameter(true);
		/// <summary>
		/// 使用非参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertNonParamized<TEntity>(this IFreeSql fsql, TEntity source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(true);
		/// <summary>
		///  使用非参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertNonParamized<TEntity>(this IFreeSql fsql, TEntity[] source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(true);
		/// <summary>
		/// 使用非参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertNonParamized<TEntity>(this IFreeSql fsql, List<TEntity> source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(true);
		/// <summary>
		/// 使用非参数化的 [Insert] 插入数据的方言操作对象
		/// </summary>
		public static IInsert<TEntity> InsertNonParamized<TEntity>(this IFreeSql fsql, IEnumerable<TEntity> source) where TEntity : class => fsql.Insert<TEntity>(source).NoneParameter(true);

		#endregion

		#region 组合 Expression 到 Where 上, 支持 ISelect

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对一实体)
		/// </summary>
		public static ISelect<TEntity> WhereAll<TEntity>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, bool>>[] exps) where TEntity : class
		{
			// Null or empty exps adds no filter at all, so every row still matches.
			if (exps is null || exps.Length <= 0) return iSelect;
			// Seeds with the first predicate and folds the rest left to right: for [a, b, c] the
			// result is ((a And b) And c).
			Expression<Func<TEntity, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.And(exps[i]);
			}
			// One Where call receives the combined condition instead of one Where per predicate.
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对多实体或更多)
		/// </summary>
		public static ISelect<TEntity> WhereAll<TEntity, T2>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			// Same And fold for two-entity lambdas; every predicate takes the same two parameter
			// types.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.And(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (子表过滤查询)
		/// </summary>
		public static ISelect<TEntity> WhereAll<TEntity, T2>(this ISelect<TEntity> iSelect, params Expression<Func<T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			// Same fold, but each predicate takes only a T2 parameter and goes to the Where
			// overload for that lambda shape.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<T2, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.And(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对三实体)
		/// </summary>
		public static ISelect<TEntity> WhereAll<TEntity, T2, T3>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, T3, bool>>[] exps) where TEntity : class where T2 : class where T3 : class
		{
			// Three-entity And fold; all lambdas share the same parameter types.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, T3, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.And(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对四实体)
		/// </summary>
		public static ISelect<TEntity> WhereAll<TEntity, T2, T3, T4>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, T3, T4, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class
		{
			// Four-entity And fold, same seeding and order.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, T3, T4, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.And(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对五实体)
		/// </summary>
		public static ISelect<TEntity> WhereAll<TEntity, T2, T3, T4, T5>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, T3, T4, T5, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class where T5 : class
		{
			// Five-entity And fold, same seeding and order.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, T3, T4, T5, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.And(exps[i]);
			}
			return iSelect.Where(newexps);
		}


		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对一实体)
		/// </summary>
		public static ISelect<TEntity> WhereAllIf<TEntity>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, bool>>[] exps) where TEntity : class
		{
			// A false condition returns the select unchanged and never combines the expressions; a
			// true one defers to WhereAll, including its empty-array rule.
			if (!condition) return iSelect;
			// The explicit type argument keeps the call on the single-entity WhereAll.
			return iSelect.WhereAll<TEntity>(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对多实体或更多)
		/// </summary>
		public static ISelect<TEntity> WhereAllIf<TEntity, T2>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			// Type arguments are inferred from the two-parameter lambdas in exps.
			if (!condition) return iSelect;
			return iSelect.WhereAll(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (子表过滤查询)
		/// </summary>
		public static ISelect<TEntity> WhereAllIf<TEntity, T2>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			if (!condition) return iSelect;
			// The explicit TEntity and T2 arguments, together with exps typed Func<T2, bool>, send
			// the call to the T2-only WhereAll.
			return iSelect.WhereAll<TEntity, T2>(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对三实体)
		/// </summary>
		public static ISelect<TEntity> WhereAllIf<TEntity, T2, T3>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, T3, bool>>[] exps) where TEntity : class where T2 : class where T3 : class
		{
			if (!condition) return iSelect;
			return iSelect.WhereAll(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对四实体)
		/// </summary>
		public static ISelect<TEntity> WhereAllIf<TEntity, T2, T3, T4>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, T3, T4, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class
		{
			if (!condition) return iSelect;
			return iSelect.WhereAll(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，全都满足条件 (一对五实体)
		/// </summary>
		public static ISelect<TEntity> WhereAllIf<TEntity, T2, T3, T4, T5>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, T3, T4, T5, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class where T5 : class
		{
			if (!condition) return iSelect;
			return iSelect.WhereAll(exps);
		}



		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对一实体)
		/// </summary>
		public static ISelect<TEntity> WhereAny<TEntity>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, bool>>[] exps) where TEntity : class
		{
			// As with WhereAll, empty input adds no filter, so all rows pass rather than none.
			if (exps == null || exps.Length <= 0) return iSelect;
			// Left fold with Or: [a, b, c] builds ((a Or b) Or c), so a row passes when any
			// predicate holds.
			Expression<Func<TEntity, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.Or(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对多实体或更多)
		/// </summary>
		public static ISelect<TEntity> WhereAny<TEntity, T2>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			// Two-entity Or fold; every lambda takes the same two parameter types.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.Or(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (子表过滤查询)
		/// </summary>
		public static ISelect<TEntity> WhereAny<TEntity, T2>(this ISelect<TEntity> iSelect, params Expression<Func<T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			// Or fold over T2-only predicates, passed to the matching Where overload.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<T2, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.Or(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对三实体)
		/// </summary>
		public static ISelect<TEntity> WhereAny<TEntity, T2, T3>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, T3, bool>>[] exps) where TEntity : class where T2 : class where T3 : class
		{
			// Three-entity Or fold, same seeding and order.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, T3, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.Or(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对四实体)
		/// </summary>
		public static ISelect<TEntity> WhereAny<TEntity, T2, T3, T4>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, T3, T4, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class
		{
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, T3, T4, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.Or(exps[i]);
			}
			return iSelect.Where(newexps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对五实体)
		/// </summary>
		public static ISelect<TEntity> WhereAny<TEntity, T2, T3, T4, T5>(this ISelect<TEntity> iSelect, params Expression<Func<TEntity, T2, T3, T4, T5, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class where T5 : class
		{
			// Five-entity Or fold, same seeding and order.
			if (exps == null || exps.Length <= 0) return iSelect;
			Expression<Func<TEntity, T2, T3, T4, T5, bool>> newexps = exps[0];
			for (int i = 1; i < exps.Length; i++)
			{
				newexps = newexps.Or(exps[i]);
			}
			return iSelect.Where(newexps);
		}


		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对一实体)
		/// </summary>
		public static ISelect<TEntity> WhereAnyIf<TEntity>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, bool>>[] exps) where TEntity : class
		{
			// Same gating as WhereAllIf, deferring to WhereAny when the condition holds.
			if (!condition) return iSelect;
			return iSelect.WhereAny<TEntity>(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对多实体或更多)
		/// </summary>
		public static ISelect<TEntity> WhereAnyIf<TEntity, T2>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			if (!condition) return iSelect;
			return iSelect.WhereAny(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (子表过滤查询)
		/// </summary>
		public static ISelect<TEntity> WhereAnyIf<TEntity, T2>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<T2, bool>>[] exps) where TEntity : class where T2 : class
		{
			if (!condition) return iSelect;
			// The explicit type arguments and the Func<T2, bool> array select the T2-only
			// WhereAny.
			return iSelect.WhereAny<TEntity, T2>(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对三实体)
		/// </summary>
		public static ISelect<TEntity> WhereAnyIf<TEntity, T2, T3>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, T3, bool>>[] exps) where TEntity : class where T2 : class where T3 : class
		{
			if (!condition) return iSelect;
			return iSelect.WhereAny(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对四实体)
		/// </summary>
		public static ISelect<TEntity> WhereAnyIf<TEntity, T2, T3, T4>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, T3, T4, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class
		{
			if (!condition) return iSelect;
			return iSelect.WhereAny(exps);
		}

		/// <summary>
		/// 组合Expression到Where上，满足一个条件即可 (一对五实体)
		/// </summary>
		public static ISelect<TEntity> WhereAnyIf<TEntity, T2, T3, T4, T5>(this ISelect<TEntity> iSelect, bool condition, params Expression<Func<TEntity, T2, T3, T4, T5, bool>>[] exps) where TEntity : class where T2 : class where T3 : class where T4 : class where T5 : class
		{
			if (!condition) return iSelect;
			// The type arguments are inferred from exps.
			return iSelect.WhereAny(exps);
		}

		#endregion
	}
}
