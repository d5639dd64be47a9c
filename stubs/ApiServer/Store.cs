// Stand-in for the app's REST API: the in-memory data, seeded from seed.json (dates relative to today), and what loads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Symelix.NFP.App.Models;
using Symelix.NFP.Entity.Portable;

namespace ApiServer
{
    internal sealed class User
    {
        public string Login, Nome, Senha, Lembrete;
        public bool Restrito, TrocarSenha, Bloqueado;
        public long Conta;
        public List<AlertaEntity> Alerts = new List<AlertaEntity>();
        public List<int> Permissoes = new List<int>(), Favoritas = new List<int>();
        public Dictionary<string, string> Negadas = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public List<SeedMov> Movimentos = new List<SeedMov>();
        public TransferenciaEntity UltimaTransferencia;
        [JsonIgnore] public List<MovimentacaoEntity> Movs = new List<MovimentacaoEntity>();
        [JsonIgnore] public decimal Saldo => Movs.Count == 0 ? 0m : Movs[Movs.Count - 1].SaldoAtual;
    }

    internal sealed class SeedMov { public int Dias; public decimal Valor; public string Desc; }
    internal sealed class Ent { public int Id, Cidade, Area; public string Cnpj, Nome, Fantasia, Ender, Bairro; public bool Status = true, StNegocio = true; }
    internal sealed class Estab { public int Id; public string Cnpj, Nome; public RamoAtividadeEnum Ramo; }
    internal sealed class SeedDoc { public long Id; public string Cpf; public int Mes, Dia, Est, Ent, Tipo, Nr, St; public decimal Valor, Cred; public bool Rej, Vis = true; }
    internal sealed class SeedPer { public long Id; public string Cpf, Cnpj; public int Ini; public int? Fim; }

    /// <summary>A receipt (DocumentoFiscalEntity) or a donation (DoacaoEntity) of a user.</summary>
    internal sealed class Act { public string Cpf; public bool Rejeitado; public AtividadeEntity E; }

    internal sealed class Seed
    {
        public bool Online = true;
        public List<User> Usuarios = new List<User>();
        public List<BancoEntity> Bancos = new List<BancoEntity>();
        public List<MunicipioModel> Municipios = new List<MunicipioModel>();
        public List<Ent> Entidades = new List<Ent>();
        public List<Estab> Estabelecimentos = new List<Estab>();
        public List<SeedDoc> Documentos = new List<SeedDoc>(), Doacoes = new List<SeedDoc>();
        public List<SeedPer> DoacoesCpf = new List<SeedPer>();
    }

    internal sealed partial class Store
    {
        public static readonly DateTime Indeterminado = new DateTime(2079, 6, 6);
        static readonly string[] CreditText = { "Crédito a calcular", "Crédito provisório", "Crédito calculado", "Crédito liberado", "Crédito bloqueado", "Crédito preliminar", "Crédito provisório" };
        static readonly string[] DonationText = { "Doação registrada", "Aguardando envio do documento pelo estabelecimento", "Documento não encontrado (1º cruzamento)",
            "Documento não encontrado (2º cruzamento)", "Aguardando cruzamento final", "Documento encontrado", "Documento não encontrado (3º cruzamento)",
            "Documento encontrado com CPF", "Documento rejeitado antes do cálculo" };

        bool _online;
        List<User> _users;
        List<BancoEntity> _bancos;
        List<MunicipioModel> _cidades;
        string _cidadesMd5;
        List<Ent> _ents;
        List<Estab> _estabs;
        readonly List<Act> _acts = new List<Act>();
        readonly List<CPFDonationModel> _periodos = new List<CPFDonationModel>();
        long _nextId = 1, _nextMov = 1;

        public static Store Load(string path)
        {
            var seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(path));
            var s = new Store { _online = seed.Online, _users = seed.Usuarios, _bancos = seed.Bancos, _ents = seed.Entidades, _estabs = seed.Estabelecimentos };
            var today = DateTime.Today;
            foreach (var u in s._users)
                foreach (var m in u.Movimentos)
                    s.AddMov(u, m.Valor, m.Desc, today.AddDays(m.Dias).AddHours(10));
            // The client hashes its SQLite copy, read back in ascending id order, with Newtonsoft defaults and UTF-16 (see API.md §3).
            s._cidades = seed.Municipios.OrderBy(c => c.ID).ToList();
            s._cidadesMd5 = xBrainLab.Security.Cryptography.MD5.GetHashString(System.Text.Encoding.Unicode.GetBytes(JsonConvert.SerializeObject(s._cidades)));
            foreach (var d in seed.Documentos)
            {
                var e = new DocumentoFiscalEntity { ValorCredito = d.Cred, SituacaoCredito = (SituacaoCreditoEnum)d.St, PermiteRejeicao = d.Rej };
                Fill(s, e, d);
                e.DescricaoResumida = $"{CreditText[d.St]}: R$ {Money(d.Cred)}";
                s._acts.Add(new Act { Cpf = d.Cpf, E = e });
            }
            foreach (var d in seed.Doacoes)
            {
                var ent = s._ents.First(x => x.Id == d.Ent);
                var e = new DoacaoEntity { IDEntidade = ent.Id, CNPJEntidade = ent.Cnpj, NomeEntidade = ent.Nome, Situacao = (SituacaoDoacaoEnum)d.St, Consumidor = d.Cpf, PermiteRejeicao = false };
                Fill(s, e, d);
                e.DescricaoResumida = DonationText[d.St];
                e.ChaveAcessoDocumento = e.TipoDocumento == TipoDocumentoEnum.NFC_e ? AccessKey(e.DataDocumento, e.CNPJEstabelecimento, e.NumeroDocumento, e.CodigoAtividade) : "";
                s._acts.Add(new Act { Cpf = d.Cpf, E = e });
            }
            s._nextId = s._acts.Select(a => a.E.CodigoAtividade).DefaultIfEmpty(0).Max() + 1;
            var first = new DateTime(today.Year, today.Month, 1);
            foreach (var p in seed.DoacoesCpf)
            {
                var ini = first.AddMonths(p.Ini);
                s._periodos.Add(new CPFDonationModel
                {
                    ID = p.Id, CPFUsuario = p.Cpf, CNPJEntidade = p.Cnpj, InicioVigencia = ini, ResponsavelCadastro = p.Cpf,
                    FimVigencia = p.Fim == null ? Indeterminado : first.AddMonths(p.Fim.Value + 1).AddDays(-1),
                    DataCadastro = (ini < today ? ini : today).AddDays(-10).AddHours(9)
                });
            }
            return s;
        }

        static void Fill(Store s, AtividadeEntity e, SeedDoc d)
        {
            var today = DateTime.Today;
            var month = new DateTime(today.Year, today.Month, 1).AddMonths(d.Mes);
            var date = month.AddDays(Math.Min(d.Dia, DateTime.DaysInMonth(month.Year, month.Month)) - 1);
            var est = s._estabs.First(x => x.Id == d.Est);
            e.CodigoAtividade = d.Id;
            e.DataDocumento = date > today ? today : date;
            e.NomeEstabelecimento = est.Nome;
            e.CNPJEstabelecimento = est.Cnpj;
            e.RamoAtividadeEstabelecimento = est.Ramo;
            e.ValorDocumento = d.Valor;
            e.TipoDocumento = (TipoDocumentoEnum)d.Tipo;
            e.NumeroDocumento = d.Nr;
            e.VisivelGerenciador = d.Vis;
            var reg = e.DataDocumento.AddDays(1).AddHours(8);
            if (e is DocumentoFiscalEntity f) f.DataRegistro = reg > DateTime.Now ? DateTime.Now : reg;
            if (e is DoacaoEntity o) o.DataRegistro = reg > DateTime.Now ? DateTime.Now : reg;
        }

        /// <summary>NFC-e access key: UF 35, yyMM, CNPJ, model 65, series 001, number, emission 1, code, mod-11 check digit.</summary>
        static string AccessKey(DateTime date, string cnpj, int nr, long code)
        {
            var k = "35" + date.ToString("yyMM") + cnpj + "65001" + nr.ToString("D9") + "1" + (code % 100000000).ToString("D8");
            int sum = 0, w = 2;
            for (int i = k.Length - 1; i >= 0; i--) { sum += (k[i] - '0') * w; w = w == 9 ? 2 : w + 1; }
            int r = sum % 11;
            return k + (r < 2 ? 0 : 11 - r);
        }

        void AddMov(User u, decimal valor, string desc, DateTime ts)
        {
            var ant = u.Saldo;
            u.Movs.Add(new MovimentacaoEntity
            {
                CodigoMovimentacao = _nextMov++, CodigoContaCorrente = u.Conta, TipoMovimentacao = (short)(valor < 0 ? 2 : 1),
                DescricaoMovimentacao = desc, SaldoAnterior = ant, ValorMovimentacao = valor, SaldoAtual = ant + valor, TimeStamp = ts
            });
        }

        static string Money(decimal v) => v.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
    }
}
